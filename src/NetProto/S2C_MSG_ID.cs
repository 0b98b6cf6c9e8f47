namespace NetProto
{
    /// <summary>Request ids sent to the game server and reply ids it answers with; the numbers are those of c2g_packet_id / g2c_packet_id.</summary>
    public enum S2C_MSG_ID
    {
        MSG_QUEST_REWARD = 21801
    }
}
