/*
 * Carries guid, pos and buildId as required fields under tags 1 to 3, plus a repeated heroId list
 * under tag 4, all serialized by protobuf-net.
 */
using System;
using System.Collections.Generic;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_defense_set_hero")]
    public class msg_c2g_map_defense_set_hero : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos { get { return _pos; } set { _pos = value; } }
        private int _pos;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint buildId { get { return _buildId; } set { _buildId = value; } }
        private uint _buildId;
        /// <summary>
        /// The list is created once and never replaced, so heroId is never null. An empty list
        /// writes nothing, and merging into an existing instance appends each tag-4 value to what
        /// is already there.
        /// </summary>
        private readonly List<uint> _heroId = new List<uint>();
        [global::ProtoBuf.ProtoMember(4, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> heroId { get { return _heroId; } }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
