namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum UdpCmd
    {
        msg_c2g_captain_recover_speed = 10903,
        msg_c2g_captain_buy = 10905,
        msg_g2c_captain_recover_speed = 20903,
        msg_g2c_captain_buy = 20905
    }
}
