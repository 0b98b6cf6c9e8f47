/*
 * Client request holding a guid and a new name string. The name is the only field besides guid.
 * msg_g2c_change_name echoes the name and adds a result, money and a timestamp.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_change_name")]
    public class msg_c2g_change_name : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private string _name;
        /// <summary>
        /// A string under tag 2 is length-delimited: key byte 0x12, then the UTF-8 byte count, then
        /// the bytes. For example, "ab" is written as 12 02 61 62.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
