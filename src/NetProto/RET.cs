namespace NetProto
{
    /// <summary>Result code of the open cloud reply.</summary>
    public enum RET
    {
        RET_SUCCESS = 0,
        RET_FAILED = 1
    }
}
