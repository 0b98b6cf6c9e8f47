/*
 * Protobuf-net contract for a login reply: a status, a ulong guid, an optional uid string, a uint
 * rand_id, an optional ip string and a uint port, under tags 1 to 6. The two strings are the only
 * members that may be left off the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_l2c_login")]
    public class msg_l2c_login : IExtensible
    {
        /// <summary>
        /// Three outcomes numbered 0 to 2; version_app_update is a value in its own right, not a
        /// kind of failed.
        /// </summary>
        [ProtoContract(Name = @"ret_status")]
        public enum ret_status
        {
            [ProtoEnum(Name = @"success")]
            success = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1,
            [ProtoEnum(Name = @"version_app_update")]
            version_app_update = 2
        }

        private ret_status _status;
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public ret_status status
        {
            get { return _status; }
            set { _status = value; }
        }

        private ulong _guid;
        [ProtoMember(2, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Optional: a value equal to its DefaultValue is not written, and a message without tag 3
        /// leaves the initial value in place.
        /// </summary>
        private string _uid = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"uid", DataFormat = DataFormat.Default)]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private uint _rand_id;
        [ProtoMember(4, IsRequired = true, Name = @"rand_id", DataFormat = DataFormat.TwosComplement)]
        public uint rand_id
        {
            get { return _rand_id; }
            set { _rand_id = value; }
        }

        private string _ip = "";
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"ip", DataFormat = DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// A required uint with no range check in this class, so values above 65535 pass through
        /// unchanged.
        /// </summary>
        private uint _port;
        [ProtoMember(6, IsRequired = true, Name = @"port", DataFormat = DataFormat.TwosComplement)]
        public uint port
        {
            get { return _port; }
            set { _port = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
