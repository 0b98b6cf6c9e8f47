/*
 * Protobuf-net message contract with a required guid and a required signed int cloud_id at fields
 * 1 and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_map_open_cloud")]
    public class msg_c2g_map_open_cloud : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private int _cloud_id;
        /// <summary>
        /// cloud_id is signed but not zigzag encoded, so a negative id costs ten bytes; any int,
        /// including 0, is written unchanged.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"cloud_id", DataFormat = DataFormat.TwosComplement)]
        public int cloud_id
        {
            get { return _cloud_id; }
            set { _cloud_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
