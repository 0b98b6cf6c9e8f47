namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum eProtocol
    {
        MSG_ID_CHANGE_NAME_C2G = 10003,
        MSG_ID_CHECK_OTHER_BY_GUID_C2G = 10010,
        MSG_ID_GET_DEADLINE_REWARD_C2G = 10011,
        MSG_ID_RANKING_SINGLE_C2G = 11200,
        MSG_ID_CHANGE_NAME_G2C = 20003,
        MSG_ID_CHECK_OTHER_BY_GUID_G2C = 20010,
        MSG_ID_GET_DEADLINE_REWARD_G2C = 20011,
        MSG_ID_RANKING_SINGLE_G2C = 21200
    }
}
