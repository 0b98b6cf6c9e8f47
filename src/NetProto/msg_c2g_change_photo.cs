/*
 * Client request holding a guid and a numeric photo value, both written as varints.
 * msg_g2c_change_photo returns the same photo field alongside a result and a timestamp.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_change_photo")]
    public class msg_c2g_change_photo : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _photo;
        /// <summary>
        /// photo is an unsigned varint, so its size grows with the value. For example, 300 takes
        /// two bytes (AC 02), and uint.MaxValue takes five.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"photo", DataFormat = DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
