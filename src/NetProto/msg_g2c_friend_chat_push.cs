/*
 * Defines a protobuf-net push message that carries an err_no or failed status and a repeated list
 * of msg_friend_chat entries. Each entry is embedded as its own sub-message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_friend_chat_push")]
    public class msg_g2c_friend_chat_push : IExtensible
    {
        /// <summary>
        /// err_no is the zero member, so it is the value result takes when nothing sets it.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"err_no")]
            err_no = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Every entry is written as a separate length-prefixed record under key 0x12. An empty
        /// list sends nothing, and decoding keeps the wire order.
        /// </summary>
        private readonly List<msg_friend_chat> _chat_msg = new List<msg_friend_chat>();
        [ProtoMember(2, Name = @"chat_msg", DataFormat = DataFormat.Default)]
        public List<msg_friend_chat> chat_msg
        {
            get { return _chat_msg; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
