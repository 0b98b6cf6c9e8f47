/*
 * Pairs a required guid with a required log_id under tags 1 and 2; msg_g2c_map_log_fight_back and
 * both fight_back_result messages also carry a log_id under their own tags.
 */
using System;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_log_fight_back")]
    public class msg_c2g_map_log_fight_back : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        /// <summary>
        /// As a uint, log_id is never negative, so its varint stays within five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint log_id { get { return _log_id; } set { _log_id = value; } }
        private uint _log_id;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
