/*
 * Server reply giving an ok-or-failed status under tag 1 and a server timestamp under tag 2, both
 * required and encoded as varints by protobuf-net.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_get_log_reward")]
    public class msg_g2c_map_get_log_reward : IExtensible
    {
        /// <summary>
        /// The nested enum is sent as its integer, 0 for map_get_log_reward_ok and 1 for failed, so
        /// a freshly built message starts at the ok value.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"map_get_log_reward_ok")]
            map_get_log_reward_ok = 0,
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

        private ulong _server_timestamps;
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
