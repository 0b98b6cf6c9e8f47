/*
 * Defines a protobuf-net reply that pairs a success or failed status with a required unsigned
 * dataid. Both fields are always written as varints.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_captain_recover_speed")]
    public class msg_g2c_captain_recover_speed : IExtensible
    {
        /// <summary>
        /// success is 0, so a message whose result is never set still reads and serializes as
        /// success, encoded 08 00.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"success")]
            success = 0,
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
        /// Required, so this field is written even when it is 0.
        /// </summary>
        private uint _dataid;
        [ProtoMember(2, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public uint dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
