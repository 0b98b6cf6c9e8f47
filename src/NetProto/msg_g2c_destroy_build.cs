/*
 * Describes the reply to a destroy-building request: required guid, server_timestamps, buildId and
 * result status under tags 1 to 4, plus a repeated money list under tag 5. money is declared
 * before the scalars but, since protobuf-net writes by tag, it comes last on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_g2c_destroy_build")]
    public class msg_g2c_destroy_build : IExtensible
    {
        [ProtoContract(Name = "status")]
        public enum status
        {

            [ProtoEnum(Name = "success", Value = 0)]
            success,
            /// <summary>Name the callers use for success.</summary>
            ok = success,

            /// <summary>
            /// ok is an alias for success, so the next implicit value is 0 + 1 = 1, agreeing with
            /// failed's ProtoEnum Value; later members keep 2 to 5.
            /// </summary>
            [ProtoEnum(Name = "failed", Value = 1)]
            failed,

            [ProtoEnum(Name = "err_not_find", Value = 2)]
            err_not_find,

            [ProtoEnum(Name = "err_need_base_lev", Value = 3)]
            err_need_base_lev,

            [ProtoEnum(Name = "err_cost_res", Value = 4)]
            err_cost_res,

            [ProtoEnum(Name = "err_not_remove", Value = 5)]
            err_not_remove
        }

        private ulong _guid;

        private readonly List<uint> _money = new List<uint>();

        private ulong _server_timestamps;

        private uint _buildId;

        private msg_g2c_destroy_build.status _result;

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

        /// <summary>
        /// Required, so a success result of 0 is still written rather than omitted.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = "result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_destroy_build.status result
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
        /// Backed by a readonly list that is never null; decoding appends to it, so merging a
        /// second payload into the same object adds to the entries already there.
        /// </summary>
        [ProtoMember(5, Name = "money", DataFormat = DataFormat.TwosComplement)]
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
