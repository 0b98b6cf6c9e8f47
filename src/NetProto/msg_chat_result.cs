namespace NetProto
{
    /// <summary>Result code of the world chat replies.</summary>
    public enum msg_chat_result
    {
        msg_chat_result_ok = 0,
        msg_chat_result_failed = 1
    }
}
