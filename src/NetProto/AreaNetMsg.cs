namespace NetProto
{
    /// <summary>Request (MsgID) and reply (MsgErrorCode) ids; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public static class AreaNetMsg
    {
        public static class MsgID
        {
            public const int MSG_C2G_CHECK_OTHER_BY_GUID = 10010;
            public const int MSG_C2G_MAP_LOG_FIGHT_BACK = 10630;
        }

        public static class MsgErrorCode
        {
            public const int MSG_G2C_CHECK_OTHER_BY_GUID = 20010;
            public const int MSG_G2C_MAP_LOG_FIGHT_BACK = 20630;
        }
    }
}
