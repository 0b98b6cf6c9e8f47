namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum MSGID
    {
        MSG_C2G_KINGDEFENCE_LOAD = 11405,
        MSG_C2G_KINGDEFENCE_START = 11406,
        MSG_C2G_KINGDEFENCE_CLEAR = 11418,
        MSG_C2G_KINGDEFENCE_BUY_MAGIC = 11419,
        MSG_C2G_MAP_RES_LEVELUP = 10611,
        MSG_C2G_MAP_RES_SPEED_LEVELUP = 10613,
        MSG_G2C_KINGDEFENCE_LOAD = 21405,
        MSG_G2C_KINGDEFENCE_START = 21406,
        MSG_G2C_KINGDEFENCE_CLEAR = 21418,
        MSG_G2C_KINGDEFENCE_BUY_MAGIC = 21419,
        MSG_G2C_MAP_RES_LEVELUP = 20611,
        MSG_G2C_MAP_RES_SPEED_LEVELUP = 20613
    }
}
