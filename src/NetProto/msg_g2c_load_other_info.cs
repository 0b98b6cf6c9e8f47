/*
 * Describes a reply made of required guid, server_timestamps and result fields under tags 1 to 3
 * and a repeated user_data list of msg_user_info messages under tag 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_g2c_load_other_info")]
    public class msg_g2c_load_other_info : IExtensible
    {
        /// <summary>
        /// Only two states: success, 0, which is also the value of a new object's result, and
        /// failed, 1.
        /// </summary>
        [ProtoContract(Name = "status")]
        public enum status
        {
            [ProtoEnum(Name = "success", Value = 0)]
            success,
            [ProtoEnum(Name = "failed", Value = 1)]
            failed
        }

        private ulong _guid;

        private ulong _server_timestamps;

        private readonly List<msg_user_info> _user_data = new List<msg_user_info>();

        private msg_g2c_load_other_info.status _result;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get
            {
                return this._guid;
            }
            set
            {
                this._guid = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = "server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get
            {
                return this._server_timestamps;
            }
            set
            {
                this._server_timestamps = value;
            }
        }

        /// <summary>
        /// Being required, the status is written even when it is success, so every serialized reply
        /// carries tag 3.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_load_other_info.status result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        /// <summary>
        /// Get-only over a readonly list, so it is never null; callers add entries rather than
        /// assign a list, and decoding appends one entry per tag 4 submessage.
        /// </summary>
        [ProtoMember(4, Name = "user_data", DataFormat = DataFormat.Default)]
        public List<msg_user_info> user_data
        {
            get
            {
                return this._user_data;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
