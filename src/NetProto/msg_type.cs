namespace NetProto
{
    /// <summary>Tavern request and reply ids; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public static class msg_type
    {
        public const int msg_c2g_tavern_base = 11000;
        public const int msg_g2c_tavern_base = 21000;
        public const int msg_g2c_tavern_explore_free = 21001;
        public const int msg_g2c_tavern_explore_one = 21002;
        public const int msg_g2c_tavern_explore_ten = 21003;
        public const int msg_g2c_tavern_explore_free_ten = 21004;
    }
}
