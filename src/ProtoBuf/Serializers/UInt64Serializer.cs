/*
 * Stateless protobuf serializer for UInt64 that discards the model it is given. Read boxes the
 * unsigned 64-bit value pulled from the ProtoReader. Write requires a boxed UInt64, unboxes it and
 * passes it to ProtoWriter. The serializer never asks for the previous value.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;

namespace ProtoBuf.Serializers {
    /// <summary>
    /// Assumes WireValue.Variant encoding (never encodes ZigZag).
    /// </summary>
    internal sealed class UInt64Serializer : IProtoSerializer
    {
        public UInt64Serializer(TypeModel model) { }

		private static readonly Type expectedType = typeof(UInt64);
		bool IProtoSerializer.RequiresOldValue{get { return false; }}
		bool IProtoSerializer.ReturnsValue {get { return true; }}
        public Type ExpectedType { get {return expectedType; }}
        public object Read(object value, ProtoReader source)
        {
			return source.ReadUInt64();
        }
        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt64((UInt64)value, dest);
        }

    }
}
