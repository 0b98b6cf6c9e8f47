/*
 * Protobuf serializer for UInt16 values that ignores its model argument. Read asks the ProtoReader
 * for an unsigned 16-bit value and returns it boxed. Write unboxes the value, so it must be a
 * boxed UInt16, and passes it to ProtoWriter. No old value is needed.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;

namespace ProtoBuf.Serializers {
    /// <summary>
    /// Assumes WireValue.Variant encoding (never encodes ZigZag).
    /// </summary>
    internal class UInt16Serializer : IProtoSerializer
    {
        public UInt16Serializer(TypeModel model) { }

        private static readonly Type expectedType = typeof(UInt16);
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public virtual Type ExpectedType { get { return expectedType; } }

        public virtual object Read(object value, ProtoReader source)
        {
			return source.ReadUInt16();
        }

        public virtual void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt16((UInt16)value, dest);
        }
    }
}
