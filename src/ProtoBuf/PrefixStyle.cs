namespace ProtoBuf
{
    /// <summary>
    /// Indicates the style of length-prefix encoding (if any) that should be
    /// used when serializing or deserializing data.
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// No length prefix is used; this is suitable for sub-messages
        /// </summary>
        None,
        /// <summary>
        /// A base-128 'varint' length prefix is used
        /// </summary>
        Base128,
        /// <summary>
        /// A fixed-length (little-endian) 32-bit integer length prefix is used;
        /// this is compatible with readers that use BitConverter.ToInt32.
        /// </summary>
        Fixed32,
        /// <summary>
        /// A fixed-length (big-endian) 32-bit integer length prefix is used
        /// </summary>
        Fixed32BigEndian
    }
    
}
