namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum msg_c2g_msg_code
    {
        C2G_MAP_FIGHT_VIDEO = 10617,
        C2G_MAP_GET_LOG_REWARD = 10619,
        C2G_MAP_LOG_BUY_FIGHT_BACK_TIMES = 10632
    }
}
