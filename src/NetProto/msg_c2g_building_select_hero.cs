/*
 * Protocol buffer contract carrying a guid, a building id and a list of hero ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_building_select_hero")]
    public class msg_c2g_building_select_hero : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _buildId;
        [ProtoMember(2, IsRequired = true, Name = @"buildId", DataFormat = DataFormat.TwosComplement)]
        public uint buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }

        /// <summary>
        /// The list is read-only and created with the object, so it is never null. protobuf-net
        /// adds decoded ids to it, and callers fill it with Add. It is an unpacked repeated field,
        /// so an empty list writes nothing.
        /// </summary>
        private readonly List<uint> _heroId = new List<uint>();
        [ProtoMember(3, Name = @"heroId", DataFormat = DataFormat.TwosComplement)]
        public List<uint> heroId
        {
            get { return _heroId; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
