/*
 * Describes the reply to a building level-up: the echoed guid and buildId, server_timestamps, the
 * is_immediately flag, a result status, user_level, and two repeated lists, money and money_bound.
 * Tags, not declaration order, fix the wire layout: money is declared second but is tag 6, and
 * protobuf-net writes fields in tag order. The two lists are exposed get-only, so callers fill or
 * read them in place rather than replacing them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_g2c_building_levelup")]
    public class msg_g2c_building_levelup : IExtensible
    {
        /// <summary>
        /// Each member's number comes from its ProtoEnum Value, 0 to 7, so reordering the members
        /// does not change what is sent.
        /// </summary>
        [ProtoContract(Name = "status")]
        public enum status
        {

            [ProtoEnum(Name = "success", Value = 0)]
            success,
            /// <summary>Name the callers use for success.</summary>
            ok = success,

            /// <summary>
            /// Because ok is defined as success, the compiler's next implicit value is 0 + 1 = 1,
            /// which matches the explicit ProtoEnum Value 1 here, so the alias shifts no later
            /// member.
            /// </summary>
            [ProtoEnum(Name = "failed", Value = 1)]
            failed,

            [ProtoEnum(Name = "err_not_find", Value = 2)]
            err_not_find,

            [ProtoEnum(Name = "err_not_next_lev", Value = 3)]
            err_not_next_lev,

            [ProtoEnum(Name = "err_need_base_lev", Value = 4)]
            err_need_base_lev,

            [ProtoEnum(Name = "err_cost_res", Value = 5)]
            err_cost_res,

            [ProtoEnum(Name = "err_access_chapter", Value = 6)]
            err_access_chapter,

            [ProtoEnum(Name = "err_access_user_lv", Value = 7)]
            err_access_user_lv
        }

        private ulong _guid;

        /// <summary>
        /// Readonly and created here, so it is never null; when reading, protobuf-net adds decoded
        /// elements to this same list, and an empty list writes nothing for tag 6.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();

        private ulong _server_timestamps;

        private uint _buildId;

        private uint _is_immediately;

        private msg_g2c_building_levelup.status _result;

        private uint _user_level;

        private readonly List<int> _money_bound = new List<int>();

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

        [ProtoMember(4, IsRequired = true, Name = "is_immediately", DataFormat = DataFormat.TwosComplement)]
        public uint is_immediately
        {
            get
            {
                return this._is_immediately;
            }
            set
            {
                this._is_immediately = value;
            }
        }

        /// <summary>
        /// Required, so even success, which is 0, is written out.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_building_levelup.status result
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

        [ProtoMember(6, Name = "money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get
            {
                return this._money;
            }
        }

        [ProtoMember(7, IsRequired = true, Name = "user_level", DataFormat = DataFormat.TwosComplement)]
        public uint user_level
        {
            get
            {
                return this._user_level;
            }
            set
            {
                this._user_level = value;
            }
        }

        /// <summary>
        /// Each element is written unpacked with its own tag 8; with TwosComplement a negative
        /// entry takes ten bytes, against one for 0 to 127.
        /// </summary>
        [ProtoMember(8, Name = "money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get
            {
                return this._money_bound;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
