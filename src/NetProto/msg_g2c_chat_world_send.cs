/*
 * Defines a protobuf-net reply whose only content is a required msg_chat_result, written under key
 * 0x08 even when it holds its default value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_chat_world_send")]
    public class msg_g2c_chat_world_send : IExtensible
    {
        private msg_chat_result _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_chat_result result
        {
            get { return _result; }
            set { _result = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
