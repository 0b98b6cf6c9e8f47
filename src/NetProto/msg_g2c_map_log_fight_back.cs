/*
 * Carries a required header under tags 1 to 6: guid, server_timestamps, result, log_id,
 * fight_back_buy_n and fight_back_remain_n. After it come the repeated money, buildingInfo,
 * traptotemInfo, reward and HeroInfo lists and the optional playerInfo and CaptainInfo
 * sub-messages. Lists are never null and write nothing when empty. The two sub-messages are
 * written only when set and read back as null when absent.
 */
using System;
using System.Collections.Generic;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_log_fight_back")]
    public class msg_g2c_map_log_fight_back : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps { get { return _server_timestamps; } set { _server_timestamps = value; } }
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_log_fight_back.status result { get { return _result; } set { _result = value; } }
        private msg_g2c_map_log_fight_back.status _result;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint log_id { get { return _log_id; } set { _log_id = value; } }
        private uint _log_id;
        /// <summary>
        /// Both counters are required uints written even when zero, so a reader always receives
        /// fight_back_buy_n and fight_back_remain_n, 0 included.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fight_back_buy_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fight_back_buy_n { get { return _fight_back_buy_n; } set { _fight_back_buy_n = value; } }
        private uint _fight_back_buy_n;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fight_back_remain_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fight_back_remain_n { get { return _fight_back_remain_n; } set { _fight_back_remain_n = value; } }
        private uint _fight_back_remain_n;
        /// <summary>
        /// money and reward are bare uint lists; each entry goes out as its own varint under tag 7
        /// or tag 11.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [global::ProtoBuf.ProtoMember(7, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> money { get { return _money; } }
        /// <summary>
        /// buildingInfo, traptotemInfo and HeroInfo hold nested messages, with each entry written
        /// as a length-prefixed record under tags 9, 10 and 12.
        /// </summary>
        private readonly List<msg_PlayerBuildingInfo> _buildingInfo = new List<msg_PlayerBuildingInfo>();
        [global::ProtoBuf.ProtoMember(9, Name=@"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_PlayerBuildingInfo> buildingInfo { get { return _buildingInfo; } }
        private readonly List<msg_PlayerTrapTotem> _traptotemInfo = new List<msg_PlayerTrapTotem>();
        [global::ProtoBuf.ProtoMember(10, Name=@"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_PlayerTrapTotem> traptotemInfo { get { return _traptotemInfo; } }
        private readonly List<uint> _reward = new List<uint>();
        [global::ProtoBuf.ProtoMember(11, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> reward { get { return _reward; } }
        private readonly List<msg_FightHeroes> _HeroInfo = new List<msg_FightHeroes>();
        [global::ProtoBuf.ProtoMember(12, Name=@"HeroInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_FightHeroes> HeroInfo { get { return _HeroInfo; } }
        /// <summary>
        /// Tag numbers, not declaration order, identify fields, so playerInfo keeps tag 8 although
        /// it is declared after tag 12. Changing the number would stop peers that use tag 8 from
        /// finding it.
        /// </summary>
        private msg_PlayerInfo _playerInfo;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"playerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_PlayerInfo playerInfo { get { return _playerInfo; } set { _playerInfo = value; } }
        private msg_Captain _CaptainInfo;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"CaptainInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Captain CaptainInfo { get { return _CaptainInfo; } set { _CaptainInfo = value; } }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// OK is an alias for success with the same value 0 and has no ProtoEnum attribute, so the
        /// wire still carries just 0. A decoded 0 compares equal to both success and OK.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            /// <summary>Name the callers use for success.</summary>
            OK = success,

            [global::ProtoBuf.ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,

            /// <summary>
            /// Values 2 through 7 add named cases beside fail. A check for result == fail misses
            /// them, while result != success covers every non-zero value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"err_in_cd_tm", Value = 2)]
            err_in_cd_tm = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"have_fight", Value = 3)]
            have_fight = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"no_times", Value = 4)]
            no_times = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"player_online", Value = 5)]
            player_online = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"player_attacking", Value = 6)]
            player_attacking = 6,

            [global::ProtoBuf.ProtoEnum(Name = @"log_expired", Value = 7)]
            log_expired = 7
        }
    }

}
