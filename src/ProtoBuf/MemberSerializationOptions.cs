using System;
namespace ProtoBuf
{
    /// <summary>
    /// Additional (and optional) behaviours that apply when serializing a member
    /// </summary>
    [Flags]
    public enum MemberSerializationOptions
    {
        /// <summary>
        /// Nothing special about this member
        /// </summary>
        None = 0,
        /// <summary>
        /// Indicates that repeated elements should use packed encoding
        /// </summary>
        Packed = 1,
        /// <summary>
        /// Indicates that the given item is required
        /// </summary>
        Required = 2,
        /// <summary>
        /// Enables full object-tracking/full-graph support.
        /// </summary>
        AsReference = 4,
        /// <summary>
        /// Embeds the type information into the stream, allowing usage with derived types.
        /// </summary>
        DynamicType = 8,
        /// <summary>
        /// These are Flags bits, so each new option needs an unused power of two; Packed | Required
        /// combines to 3. OverwriteList replaces an existing list on read instead of appending to
        /// it.
        /// </summary>
        OverwriteList = 0x10,
        /// <summary>
        /// Records that AsReference was set explicitly, so an explicit false can be told apart from
        /// unset.
        /// </summary>
        AsReferenceHasValue = 0x20
        
    }
}
