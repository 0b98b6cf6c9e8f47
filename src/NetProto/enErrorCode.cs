namespace NetProto
{
    /// <summary>Success code of the account bind reply (0). A constant zero, so it compares with the reply's status enum.</summary>
    public static class enErrorCode
    {
        public const int enErrorCode_SUCCEED = 0;
    }
}
