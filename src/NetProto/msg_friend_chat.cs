using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_friend_chat")]
    public class msg_friend_chat : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Empty text is the default and is omitted on the wire, so a message with no text decodes
        /// with chat_msg left empty.
        /// </summary>
        private string _chat_msg = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"chat_msg", DataFormat = DataFormat.Default)]
        public string chat_msg
        {
            get { return _chat_msg; }
            set { _chat_msg = value; }
        }

        /// <summary>
        /// Raw ulong with no unit enforced here; it is required, so 0 is still sent.
        /// </summary>
        private ulong _send_tm;
        [ProtoMember(3, IsRequired = true, Name = @"send_tm", DataFormat = DataFormat.TwosComplement)]
        public ulong send_tm
        {
            get { return _send_tm; }
            set { _send_tm = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
