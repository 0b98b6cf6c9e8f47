namespace NetProto
{
    /// <summary>Result code of the shop replies.</summary>
    public enum RESULT
    {
        SUCCEED = 0,
        FAILED = 1
    }
}
