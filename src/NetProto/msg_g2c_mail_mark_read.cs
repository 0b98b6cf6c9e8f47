/*
 * Carries a single msg_response result as required field 1, written even at its zero value, plus
 * an extension object for tags the class does not declare.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_mail_mark_read")]
    public class msg_g2c_mail_mark_read : IExtensible
    {
        private msg_response _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_response result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Stays null until GetExtensionObject asks for creation.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
