/*
 * Wraps a single required guid under tag 1. Because the field is required, protobuf-net writes it
 * even when it is 0, so the encoded message is never empty.
 */
using System;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_log_buy_fight_back_times")]
    public class msg_c2g_map_log_buy_fight_back_times : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
