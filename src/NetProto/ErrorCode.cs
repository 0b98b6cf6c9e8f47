namespace NetProto
{
    /// <summary>Success code of a reply (0; any other value is a failure). Constant zeros, so they compare with a reply's own status enum too.</summary>
    public static class ErrorCode
    {
        public const int Succeed = 0;
        public const int ERR_OK = 0;
        public const int ERR_SUCCEED = 0;
        public const int MSG_SUCCEED = 0;
    }
}
