namespace NetProto
{
    /// <summary>Result code of the tavern replies.</summary>
    public enum msg_result
    {
        result_success = 0,
        result_failed = 1
    }
}
