/*
 * Serializes three required numbers, guid, index and level_id, through protobuf-net at tags 1 to
 * 3, each written as a varint on every serialization, zero included.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_pveact_fight")]
    public class msg_c2g_pveact_fight : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _index;
        [ProtoMember(2, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }

        private uint _level_id;
        [ProtoMember(3, IsRequired = true, Name = @"level_id", DataFormat = DataFormat.TwosComplement)]
        public uint level_id
        {
            get { return _level_id; }
            set { _level_id = value; }
        }

        /// <summary>
        /// Holds fields the reader did not recognize. GetExtensionObject creates it lazily when
        /// asked, so unknown fields survive a decode and re-encode.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
