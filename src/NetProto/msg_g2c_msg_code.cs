namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum msg_g2c_msg_code
    {
        G2C_MAP_LOG_BUY_FIGHT_BACK_TIMES = 20632
    }
}
