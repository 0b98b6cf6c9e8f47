namespace NetProto
{
    /// <summary>Hero upgrade request and reply ids; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public static class Net
    {
        public static class CommandID
        {
            public const int HERO_UPGRADE_C2S = 10204;
            public const int HERO_UPGRADE = 20204;
        }
    }
}
