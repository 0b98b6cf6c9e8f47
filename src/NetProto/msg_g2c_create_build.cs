/*
 * Describes the reply to a create-building request: the echoed guid, server_timestamps, buildId, a
 * result status, nextBuildId, serialNum and a repeated money list. Every scalar is required and so
 * written even at 0; money, tag 7, is declared second but written last because protobuf-net orders
 * fields by tag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_g2c_create_build")]
    public class msg_g2c_create_build : IExtensible
    {
        /// <summary>
        /// Wire numbers come from each ProtoEnum Value, 0 to 4, not from member order, and this
        /// enum has no alias names.
        /// </summary>
        [ProtoContract(Name = "status")]
        public enum status
        {

            [ProtoEnum(Name = "success", Value = 0)]
            success,

            [ProtoEnum(Name = "failed", Value = 1)]
            failed,

            [ProtoEnum(Name = "err_need_base_lev", Value = 2)]
            err_need_base_lev,

            [ProtoEnum(Name = "err_num_limit", Value = 3)]
            err_num_limit,

            [ProtoEnum(Name = "err_cost_res", Value = 4)]
            err_cost_res
        }

        private ulong _guid;

        private readonly List<uint> _money = new List<uint>();

        private ulong _server_timestamps;

        private uint _buildId;

        private msg_g2c_create_build.status _result;

        private int _nextBuildId;

        private uint _serialNum;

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

        [ProtoMember(3, IsRequired = true, Name = "buildId", DataFormat = DataFormat.TwosComplement)]
        public uint buildId
        {
            get
            {
                return this._buildId;
            }
            set
            {
                this._buildId = value;
            }
        }

        [ProtoMember(4, IsRequired = true, Name = "result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_create_build.status result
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
        /// nextBuildId is a signed int with TwosComplement, so a value of -1 is sent as ten varint
        /// bytes and read back as -1, while small positive ids take one byte.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "nextBuildId", DataFormat = DataFormat.TwosComplement)]
        public int nextBuildId
        {
            get
            {
                return this._nextBuildId;
            }
            set
            {
                this._nextBuildId = value;
            }
        }

        /// <summary>
        /// Shares the field name serialNum with msg_c2g_create_build, sent there under tag 5 and
        /// here under tag 6.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = "serialNum", DataFormat = DataFormat.TwosComplement)]
        public uint serialNum
        {
            get
            {
                return this._serialNum;
            }
            set
            {
                this._serialNum = value;
            }
        }

        /// <summary>
        /// Readonly and get-only, so callers add to this list instead of assigning one; each
        /// element is written with its own tag 7, and an empty list adds no bytes.
        /// </summary>
        [ProtoMember(7, Name = "money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get
            {
                return this._money;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
