namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum opcode
    {
        MSG_C2G_CHECK_OTHER_BY_ID = 10010,
        MSG_G2C_CHECK_OTHER_BY_ID = 20010
    }
}
