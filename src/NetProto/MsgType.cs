namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum MsgType
    {
        MSG_C2G_FRIEND_REQ_ADD = 12101,
        MSG_C2G_FRIEND_DEAL_REQ = 12102,
        MSG_C2G_FRIEND_SEND_POWER = 12104,
        MSG_C2G_FRIEND_CHAT = 12106,
        MSG_G2C_FRIEND_REQ_ADD = 22101,
        MSG_G2C_FRIEND_DEAL_REQ = 22102,
        MSG_G2C_FRIEND_SEND_POWER = 22104,
        MSG_G2C_FRIEND_CHAT = 22106
    }
}
