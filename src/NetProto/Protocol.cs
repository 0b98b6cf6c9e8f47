namespace NetProto
{
    /// <summary>Activity request (CMSG) and reply (SMSG) ids; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public static class Protocol
    {
        public const int CMSG_KIGN_DEFENCE_LOAD_INFO = 11405;
        public const int CMSG_KIGN_DEFENCE_BATTLE_RECORD = 11408;
        public const int CMSG_ADVENTURE_LOAD_INFO = 11409;
        public const int CMSG_ADVENTURE_CHALLENGE_MONSTERS = 11410;
        public const int CMSG_BASE_ACTIVITY_BASE_SINFO_LOAD = 11412;
        public const int SMSG_KIGN_DEFENCE_LOAD_INFO = 21405;
        public const int SMSG_ADVENTURE_LOAD_INFO = 21409;
        public const int SMSG_BASE_ACTIVITY_BASE_INFO_LOAD = 21412;
    }
}
