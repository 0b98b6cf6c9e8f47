namespace NetProto
{
    /// <summary>Success code of the resource collect reply (0). A constant zero, so it compares with the reply's status enum.</summary>
    public static class op_result
    {
        public const int op_result_succ = 0;
    }
}
