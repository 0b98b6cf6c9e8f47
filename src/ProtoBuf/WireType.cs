namespace ProtoBuf
{
    /// <summary>
    /// Indicates the encoding used to represent a serialized value
    /// </summary>
    public enum WireType
    {
        /// <summary>
        /// Not a real wire-type
        /// </summary>
        None = -1,

        /// <summary>
        /// Base-128 variable-length encoding
        /// </summary>
        Variant = 0, // VARINT ( int32, int64, uint32, uint64, sint32, sint64, bool, enum )

        /// <summary>
        /// Fixed-length 64-bit encoding
        /// </summary>
        Fixed64 = 1, // I64 ( fixed64, sfixed64, double )

        /// <summary>
        /// Length-variant encoding in which the next n bytes represent the data
        /// </summary>
        String = 2, // LEN ( string, bytes, embedded messages, packed repeated fields )

        /// <summary>
        /// Start of a "group"
        /// </summary>
        StartGroup = 3,

        /// <summary>
        /// End of a "group"
        /// </summary>
        EndGroup = 4,

        /// <summary>
        /// Fixed-length 32-bit encoding
        /// </summary>
        Fixed32 = 5, // I32 ( fixed32, sfixed32, float )

        /// <summary>
        /// Base-128 variable-length encoding using the signed (zigzag) variant
        /// </summary>
        SignedVariant = 8
    }
    
}
