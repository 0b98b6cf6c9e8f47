namespace NetProto
{
    /// <summary>Success code of a reply (0). A constant zero, so it compares with a reply's own status enum too.</summary>
    public static class ERROR_CODE
    {
        public const int SUCCEED = 0;
    }
}
