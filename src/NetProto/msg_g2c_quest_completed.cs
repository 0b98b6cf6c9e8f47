/*
 * Carries a required status and an optional nested msg_NewTask through protobuf-net. Fields the
 * contract does not name are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_quest_completed")]
    public class msg_g2c_quest_completed : IExtensible
    {
        /// <summary>
        /// err_no is 0, so a result that was never set is written and read as err_no.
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

        private msg_NewTask _completed = null;
        /// <summary>
        /// Optional. While the value is null the field is left out of the output, and a reader that
        /// finds no tag 2 leaves it null.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"completed", DataFormat = DataFormat.Default)]
        public msg_NewTask completed
        {
            get { return _completed; }
            set { _completed = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
