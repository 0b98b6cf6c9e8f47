/*
 * Carries guid, server_timestamps, pos and buildId under tags 1 to 4 and a required result under
 * tag 5; unlike msg_g2c_map_defense_look_hero, it has no hero list. All five fields are required
 * scalars, so protobuf-net writes every one of them even at zero.
 */
using System;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_defense_set_hero")]
    public class msg_g2c_map_defense_set_hero : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        /// <summary>
        /// server_timestamps is a ulong written as a varint, so large values take up to ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps { get { return _server_timestamps; } set { _server_timestamps = value; } }
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos { get { return _pos; } set { _pos = value; } }
        private int _pos;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint buildId { get { return _buildId; } set { _buildId = value; } }
        private uint _buildId;
        /// <summary>
        /// result starts at success (0) on a new instance, so a sender must set fail explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_defense_set_hero.status result { get { return _result; } set { _result = value; } }
        private msg_g2c_map_defense_set_hero.status _result;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Only two outcomes exist here: 0 is success and 1 is fail, sent as that integer.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
            fail = 1
        }
    }
}
