/*
 * Protobuf-net message contract carrying a required guid and a required uint mailid as fields 1
 * and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_mail_receive_attachment")]
    public class msg_c2g_mail_receive_attachment : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _mailid;
        /// <summary>
        /// Field number 2 must match the peer's schema; the property name can change freely, but
        /// renumbering breaks decoding of existing messages.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"mailid", DataFormat = DataFormat.TwosComplement)]
        public uint mailid
        {
            get { return _mailid; }
            set { _mailid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
