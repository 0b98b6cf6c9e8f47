/*
 * Carries a signed pos and a required server_timestamps as protobuf fields 1 and 2, with no status
 * or result field of its own.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_detect_pve")]
    public class msg_g2c_map_detect_pve : IExtensible
    {
        /// <summary>
        /// TwosComplement sign-extends a negative pos to a ten-byte varint, while a pos of 5
        /// encodes as 0x08 0x05.
        /// </summary>
        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
