/*
 * Server reply holding only a required status under tag 1, 0 for OK and 1 for failed.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_pveact_fight")]
    public class msg_g2c_pveact_fight : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"OK")]
            OK = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        /// <summary>
        /// A new instance reads as OK, the zero value, until a decode or the setter changes it;
        /// because the field is required, it is always written, even as 0.
        /// </summary>
        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
