/*
 * Holds three required scalars, guid, pos and buildId, which protobuf-net writes and reads under
 * tags 1 to 3; msg_g2c_map_defense_look_hero carries the same pos and buildId next to its result.
 */
using System;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_defense_look_hero")]
    public class msg_c2g_map_defense_look_hero : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        /// <summary>
        /// With TwosComplement, a negative pos is sign-extended to 64 bits and takes ten bytes on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos { get { return _pos; } set { _pos = value; } }
        private int _pos;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint buildId { get { return _buildId; } set { _buildId = value; } }
        private uint _buildId;
        /// <summary>
        /// Keeps any fields whose tags this class does not declare, so they survive a read and
        /// rewrite; the store is created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
