namespace NetProto
{
    /// <summary>Result code of the mail replies.</summary>
    public enum msg_response
    {
        RESPONSE_SUCCESS = 0,
        RESPONSE_FAILED = 1
    }
}
