/*
 * Protobuf-net message contract carrying a required guid, a signed int pos and a ulong dataid as
 * required fields 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_map_detect")]
    public class msg_c2g_map_detect : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// pos uses plain varint encoding, so negative positions cost ten bytes.
        /// </summary>
        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private ulong _dataid;
        /// <summary>
        /// dataid is a 64-bit unsigned varint under tag byte 0x18; because it is required, 0 is
        /// still written as 0x18 0x00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public ulong dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
