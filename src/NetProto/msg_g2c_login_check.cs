/*
 * Carries only a ret_status result as required field 1, plus the extension hook that holds any
 * other tags received.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_login_check")]
    public class msg_g2c_login_check : IExtensible
    {
        [ProtoContract(Name = @"ret_status")]
        public enum ret_status
        {
            [ProtoEnum(Name = @"success")]
            success = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        /// <summary>
        /// ret_status is sent as its number, so success (0) is both the default and what a message
        /// with no assigned result encodes as: 0x08 0x00.
        /// </summary>
        private ret_status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public ret_status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
