/*
 * Defines a protobuf-net reply that returns a result code, a repeated list of target guids and a
 * server time value. The scalars are required and always present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_friend_send_power")]
    public class msg_g2c_friend_send_power : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Repeated ulong values, each written with its own 0x10 key because IsPacked is not set.
        /// For example, [1, 2] becomes 10 01 10 02. The list is never null and may be empty.
        /// </summary>
        private readonly List<ulong> _tar_guid = new List<ulong>();
        [ProtoMember(2, Name = @"tar_guid", DataFormat = DataFormat.TwosComplement)]
        public List<ulong> tar_guid
        {
            get { return _tar_guid; }
        }

        /// <summary>
        /// Field 3 with key 0x18, always written because it is marked required.
        /// </summary>
        private ulong _server_timestampms;
        [ProtoMember(3, IsRequired = true, Name = @"server_timestampms", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
