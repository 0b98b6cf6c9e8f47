namespace NetProto
{
    /// <summary>Ids of the fight result requests; the numbers are those of c2g_packet_id.</summary>
    public enum EC2S
    {
        C2S_MAP_FIGHT_RESULT = 10607,
        C2S_MAP_LOG_FIGHT_BACK_RESULT = 10631,
        C2S_KING_GUARD_RESULT = 11408,
        C2S_INVADE_RESULT = 11421,
        C2S_ATTACK_CALC_RESULT = 11501,
        C2S_ThRONE_REQUEST = 12204
    }
}
