/*
 * Carries a msg_response result and a repeated mailids list of unsigned numbers as protobuf fields
 * 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_mail_delete_all")]
    public class msg_g2c_mail_delete_all : IExtensible
    {
        private msg_response _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_response result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Readonly and filled in place by protobuf-net. Each id is written with its own key, 0x10,
        /// and an empty list writes nothing for tag 2.
        /// </summary>
        private readonly List<uint> _mailids = new List<uint>();
        [ProtoMember(2, Name = @"mailids", DataFormat = DataFormat.TwosComplement)]
        public List<uint> mailids
        {
            get { return _mailids; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
