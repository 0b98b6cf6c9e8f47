namespace ProtoBuf
{
    /// <summary>
    /// Represents a handle to the internal structure of a protobuf stream. Essentially, this wraps a field-number and wire-type
    /// </summary>
    public struct SubItemToken
    {
		internal readonly int value;
        /// <summary>
        /// Only this assembly can create a token; outside code can only hold and pass it on.
        /// </summary>
        internal SubItemToken(int value) { this.value = value; }
    }
}
