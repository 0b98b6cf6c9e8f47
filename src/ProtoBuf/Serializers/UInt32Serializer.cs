/*
 * Stateless protobuf serializer for UInt32, since the constructor ignores its model. Read returns
 * the ProtoReader's unsigned 32-bit value boxed as object. Write casts its argument back to
 * UInt32, so only a boxed UInt32 may be passed, then hands it to ProtoWriter.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;

namespace ProtoBuf.Serializers {
    /// <summary>
    /// Assumes WireValue.Variant encoding (never encodes ZigZag).
    /// </summary>
    internal sealed class UInt32Serializer : IProtoSerializer
    {
        public UInt32Serializer(TypeModel model) { }

		private static readonly Type expectedType = typeof(UInt32);
		bool IProtoSerializer.RequiresOldValue{get { return false; }}
		bool IProtoSerializer.ReturnsValue {get { return true; }}
        public Type ExpectedType { get {return expectedType; }}
        public object Read(object value, ProtoReader source)
        {
			return source.ReadUInt32();
        }
        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt32((UInt32)value, dest);
        }

    }
}
