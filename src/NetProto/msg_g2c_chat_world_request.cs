/*
 * Defines a protobuf-net reply that pairs a required msg_chat_result value with a repeated list of
 * chat_msg entries. Each entry is embedded as a length-prefixed sub-message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_chat_world_request")]
    public class msg_g2c_chat_world_request : IExtensible
    {
        /// <summary>
        /// Required, so result is written on every serialization under key 0x08.
        /// </summary>
        private msg_chat_result _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_chat_result result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// The list has no setter and is never null. An empty list adds no bytes, and reading
        /// appends each decoded chat_msg in wire order.
        /// </summary>
        private readonly List<chat_msg> _data = new List<chat_msg>();
        [ProtoMember(2, Name = @"data", DataFormat = DataFormat.Default)]
        public List<chat_msg> data
        {
            get { return _data; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
