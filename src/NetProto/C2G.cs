namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum C2G
    {
        MAP_RES_LEVELUP_COM = 10612
    }
}
