/*
 * Defines a protobuf-net push message made of an err_no or failed status and a target guid. Both
 * fields are required and are written as varints.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_friend_delete_push")]
    public class msg_g2c_friend_delete_push : IExtensible
    {
        /// <summary>
        /// The first member is 0, so a new message's result is err_no until it is changed.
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

        /// <summary>
        /// Always emitted under key 0x10, even for 0, because the field is marked required.
        /// </summary>
        private ulong _tar_guid;
        [ProtoMember(2, IsRequired = true, Name = @"tar_guid", DataFormat = DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
