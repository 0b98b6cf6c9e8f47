namespace NetProto
{
    /// <summary>Ids of the messages the game server pushes without a request; the numbers are those of g2c_packet_id.</summary>
    public enum G2C
    {
        DEADLINE_REWARD_LOAD = 20012,
        NET_ERR_PUSH = 20099,
        MAP_RES_LEVELUP_COM = 20612,
        TRAP_TOTEM_LVUP_COM = 20802,
        QUEST_COMPLETED = 21850,
        ROE_QUEST_COMPLETED = 21851,
        FRIEND_REQ_ADD_PUSH = 22151,
        FRIEND_DEAL_REQ_PUSH = 22152,
        FRIEND_DELETE_PUSH = 22153,
        FRIEND_SEND_POWER_PUSH = 22154,
        FRIEND_CHAT_PUSH = 22156,
        FRIEND_UPDATE_INFO_PUSH = 22157
    }
}
