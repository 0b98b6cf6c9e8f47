/*
 * Carries a msg_response result, a repeated list of msg_mail records at tag 2 and a repeated
 * mailids list at tag 3. Both lists start empty, and protobuf-net appends into them when reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_mail_load")]
    public class msg_g2c_mail_load : IExtensible
    {
        private msg_response _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_response result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Each msg_mail is written as a length-delimited submessage under key 0x12, one per
        /// element, in list order.
        /// </summary>
        private readonly List<msg_mail> _mail = new List<msg_mail>();
        [ProtoMember(2, Name = @"mail", DataFormat = DataFormat.Default)]
        public List<msg_mail> mail
        {
            get { return _mail; }
        }

        private readonly List<uint> _mailids = new List<uint>();
        [ProtoMember(3, Name = @"mailids", DataFormat = DataFormat.TwosComplement)]
        public List<uint> mailids
        {
            get { return _mailids; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
