/*
 * Protobuf-net contract whose only member is an optional content string under tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_l2c_notice")]
    public class msg_l2c_notice : IExtensible
    {
        private string _content = "";
        /// <summary>
        /// Not written when it equals its DefaultValue; a message without tag 1 keeps the initial
        /// value.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
