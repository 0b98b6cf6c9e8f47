namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum MessageID
    {
        ID_C2S_MAIL_LOAD = 11100,
        ID_C2S_MAIL_MARK_READ = 11101,
        MSGID_MAIL_DELETE_C2G = 11103,
        ID_C2S_MAIL_DELETE_ALL = 11104,
        MSGID_MAIL_RECEIVE_ATTACHEMENT_C2G = 11105,
        ID_C2S_MAIL_RECEIVE_ALL = 11106,
        MSGID_GM_EXECUTE_C2G = 11900,
        ID_S2C_MAIL_LOAD = 21100,
        ID_S2C_MAIL_MARK_READ = 21101,
        ID_S2C_MAIL_DELETE = 21103,
        ID_S2C_MAIL_DELETE_ALL = 21104,
        ID_S2C_MAIL_RECEIVE = 21105,
        ID_S2C_MAIL_RECEIVE_ALL = 21106,
        MSGID_GM_EXECUTE_S2C = 21900
    }
}
