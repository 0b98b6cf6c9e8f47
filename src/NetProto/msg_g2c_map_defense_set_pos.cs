/*
 * Reports guid, server_timestamps and pos under tags 1 to 3 and a required result under tag 4. It
 * echoes neither build_id nor the coordinates of msg_c2g_map_defense_set_pos, only pos. Its status
 * enum adds a third value, err_not_own, to the success and fail of the other defense replies.
 */
using System;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_defense_set_pos")]
    public class msg_g2c_map_defense_set_pos : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps { get { return _server_timestamps; } set { _server_timestamps = value; } }
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos { get { return _pos; } set { _pos = value; } }
        private int _pos;
        /// <summary>
        /// result takes one of three values: 0 success, 1 fail or 2 err_not_own. A check against
        /// fail alone therefore misses err_not_own.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_defense_set_pos.status result { get { return _result; } set { _result = value; } }
        private msg_g2c_map_defense_set_pos.status _result;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Each name maps one-to-one to the wire number in its ProtoEnum attribute.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
            fail = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"err_not_own", Value=2)]
            err_not_own = 2
        }
    }
}
