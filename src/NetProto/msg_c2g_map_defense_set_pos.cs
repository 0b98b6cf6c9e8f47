/*
 * Carries five required integers under tags 1 to 5: guid, pos, build_id and the coordinate pair
 * build_pos_x and build_pos_y. protobuf-net writes each of them even when it is zero.
 */
using System;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_defense_set_pos")]
    public class msg_c2g_map_defense_set_pos : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos { get { return _pos; } set { _pos = value; } }
        private int _pos;
        /// <summary>
        /// Unlike the buildId fields of the other defense messages, this one is a signed int,
        /// though a non-negative value encodes to the same varint bytes either way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int build_id { get { return _build_id; } set { _build_id = value; } }
        private int _build_id;
        /// <summary>
        /// With TwosComplement, a negative coordinate such as -1 is sign-extended and takes ten
        /// bytes, while values from 0 to 127 take one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"build_pos_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int build_pos_x { get { return _build_pos_x; } set { _build_pos_x = value; } }
        private int _build_pos_x;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"build_pos_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int build_pos_y { get { return _build_pos_y; } set { _build_pos_y = value; } }
        private int _build_pos_y;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
