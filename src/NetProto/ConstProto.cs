namespace NetProto
{
    public static class ConstProto
    {
        /// <summary>Index of a value in a player's money list (the SourceType numbering).</summary>
        public enum KeyType
        {
            KT_CUPS = 11
        }
    }
}
