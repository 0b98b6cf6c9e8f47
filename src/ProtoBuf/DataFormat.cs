namespace ProtoBuf
{
    /// <summary>
    /// Different value encodings available for base-128 encoding
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// Uses the default encoding for the data-type
        /// </summary>
        Default,
        /// <summary>
        /// Always uses zigzag encoding, which is efficient for -ve numbers; valid for Int32/Int64 only
        /// </summary>
        ZigZag,
        /// <summary>
        /// Always uses two's-complement encoding, which is efficient for +ve numbers; valid for Int32/Int64 only
        /// </summary>
        TwosComplement,
        /// <summary>
        /// Always uses little-endian encoding; valid for Int32/Int64/Single/Double only
        /// </summary>
        FixedSize,
        /// <summary>
        /// When applied to a sub-message, indicates that the value should be treated as group-delimited
        /// </summary>
        Group
    }
}
