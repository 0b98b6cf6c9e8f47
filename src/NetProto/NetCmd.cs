namespace NetProto
{
    /// <summary>Dig request id; the number is that of c2g_packet_id.</summary>
    public static class NetCmd
    {
        public const int map_dig_c2g = 10602;
    }
}
