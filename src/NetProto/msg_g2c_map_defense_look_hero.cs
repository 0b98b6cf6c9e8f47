/*
 * Returns guid, server_timestamps, pos and buildId under tags 1 to 4, a repeated selectHeros list
 * under tag 5, and a required result under tag 6 taken from the nested status enum. pos and
 * buildId match the fields of msg_c2g_map_defense_look_hero.
 */
using System;
using System.Collections.Generic;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_defense_look_hero")]
    public class msg_g2c_map_defense_look_hero : global::ProtoBuf.IExtensible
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
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint buildId { get { return _buildId; } set { _buildId = value; } }
        private uint _buildId;
        /// <summary>
        /// Each uint in selectHeros is written as a separate tag-5 varint rather than packed. The
        /// list is never null and stays empty when no entries arrive.
        /// </summary>
        private readonly List<uint> _selectHeros = new List<uint>();
        [global::ProtoBuf.ProtoMember(5, Name=@"selectHeros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> selectHeros { get { return _selectHeros; } }
        /// <summary>
        /// result is required, so success (0) is still written explicitly; a fresh instance reports
        /// success until result is set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_defense_look_hero.status result { get { return _result; } set { _result = value; } }
        private msg_g2c_map_defense_look_hero.status _result;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The enum is nested, so each message's status is a distinct type even where names and
        /// values match another one.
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
