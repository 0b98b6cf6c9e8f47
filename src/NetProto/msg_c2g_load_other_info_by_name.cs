/*
 * Client request pairing the sender's guid with a name string. Both fields are required, so each
 * is written on every send. It matches msg_c2g_load_other_info_by_guid except that the second
 * field is a string.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_load_other_info_by_name")]
    public class msg_c2g_load_other_info_by_name : IExtensible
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
        /// Written as key 0x12, a byte length, then UTF-8 bytes. An empty string still appears as
        /// 12 00 because the field is required.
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
