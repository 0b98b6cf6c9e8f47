/*
 * Protocol buffer contract carrying the sender's guid, a target guid, a required uint param and a
 * chat text.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_friend_chat")]
    public class msg_c2g_friend_chat : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private ulong _tar_guid;
        [ProtoMember(2, IsRequired = true, Name = @"tar_guid", DataFormat = DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }

        private uint _param;
        [ProtoMember(3, IsRequired = true, Name = @"param", DataFormat = DataFormat.TwosComplement)]
        public uint param
        {
            get { return _param; }
            set { _param = value; }
        }

        /// <summary>
        /// This is a plain string, not the chat_msg contract class of the same name. It is
        /// optional, and an empty text is left off the wire.
        /// </summary>
        private string _chat_msg = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"chat_msg", DataFormat = DataFormat.Default)]
        public string chat_msg
        {
            get { return _chat_msg; }
            set { _chat_msg = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
