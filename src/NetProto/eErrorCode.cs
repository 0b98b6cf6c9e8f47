namespace NetProto
{
    /// <summary>Success code of the resource collect reply (0).</summary>
    public static class eErrorCode
    {
        public const int SUCCESS = 0;
    }
}
