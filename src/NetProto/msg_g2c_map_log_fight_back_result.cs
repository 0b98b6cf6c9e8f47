/*
 * Carries required guid, server_timestamps, log_id, result, battle_result and the two fight_back
 * counters under tags 1 to 7. Repeated money, money_bound and reward lists sit under tags 8 to 14,
 * followed by an optional captain under tag 15 and a required attack_cd_tm under tag 16. result
 * and battle_result come from two separate nested enums, status and battle_status, each with an
 * alias for value 0. protobuf-net writes the required scalars even at zero, skips empty lists and
 * leaves captain null when absent.
 */
using System;
using System.Collections.Generic;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_log_fight_back_result")]
    public class msg_g2c_map_log_fight_back_result : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps { get { return _server_timestamps; } set { _server_timestamps = value; } }
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint log_id { get { return _log_id; } set { _log_id = value; } }
        private uint _log_id;
        /// <summary>
        /// result and battle_result are both 0 on a fresh instance, which reads as success and
        /// battle_success, so the sender must set any other outcome explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_log_fight_back_result.status result { get { return _result; } set { _result = value; } }
        private msg_g2c_map_log_fight_back_result.status _result;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_log_fight_back_result.battle_status battle_result { get { return _battle_result; } set { _battle_result = value; } }
        private msg_g2c_map_log_fight_back_result.battle_status _battle_result;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fight_back_buy_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fight_back_buy_n { get { return _fight_back_buy_n; } set { _fight_back_buy_n = value; } }
        private uint _fight_back_buy_n;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"fight_back_remain_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fight_back_remain_n { get { return _fight_back_remain_n; } set { _fight_back_remain_n = value; } }
        private uint _fight_back_remain_n;
        /// <summary>
        /// money is a uint list and money_bound an int list. Each entry goes out as its own varint,
        /// and a negative money_bound entry is sign-extended and takes ten bytes. Nothing in this
        /// class ties the lengths of the two lists together.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [global::ProtoBuf.ProtoMember(8, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> money { get { return _money; } }
        private readonly List<int> _money_bound = new List<int>();
        [global::ProtoBuf.ProtoMember(9, Name=@"money_bound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> money_bound { get { return _money_bound; } }
        /// <summary>
        /// The reward lists and hero hold nested messages, each entry a length-prefixed record
        /// under tags 10 to 14, and any of them may be empty.
        /// </summary>
        private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
        [global::ProtoBuf.ProtoMember(10, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_RewardRes> reward_res { get { return _reward_res; } }
        private readonly List<msg_treasure> _reward_treasure = new List<msg_treasure>();
        [global::ProtoBuf.ProtoMember(11, Name=@"reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_treasure> reward_treasure { get { return _reward_treasure; } }
        private readonly List<msg_TrapTotem> _reward_trap_totem = new List<msg_TrapTotem>();
        [global::ProtoBuf.ProtoMember(12, Name=@"reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_TrapTotem> reward_trap_totem { get { return _reward_trap_totem; } }
        private readonly List<msg_item> _reward_item = new List<msg_item>();
        [global::ProtoBuf.ProtoMember(13, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_item> reward_item { get { return _reward_item; } }
        private readonly List<msg_MapHeroesFightResult> _hero = new List<msg_MapHeroesFightResult>();
        [global::ProtoBuf.ProtoMember(14, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_MapHeroesFightResult> hero { get { return _hero; } }
        /// <summary>
        /// captain is optional under tag 15 and must be checked for null. Unlike
        /// msg_c2g_map_log_fight_back_result, which uses msg_MapFightCaptainInfo, this one holds
        /// msg_Captain.
        /// </summary>
        private msg_Captain _captain;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Captain captain { get { return _captain; } set { _captain = value; } }
        /// <summary>
        /// attack_cd_tm is declared after the optional captain but is required, so it is written
        /// even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"attack_cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attack_cd_tm { get { return _attack_cd_tm; } set { _attack_cd_tm = value; } }
        private uint _attack_cd_tm;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// battle_win aliases battle_success at value 0 and has no ProtoEnum attribute, so only the
        /// number 0 travels and a decoded 0 equals both names. This enum is a different type from
        /// msg_c2g_map_log_fight_back_result.battle_status despite matching values, so converting
        /// between them needs a cast.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
        public enum battle_status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
            battle_success = 0,
            /// <summary>Name the callers use for battle_success.</summary>
            battle_win = battle_success,
            [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
            battle_fail = 1
        }
        
        /// <summary>
        /// OK aliases success at 0 in the same way. err_battle_flag, value 2, is a case that a
        /// check for fail alone would miss.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
            success = 0,
            /// <summary>Name the callers use for success.</summary>
            OK = success,
            [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
            fail = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"err_battle_flag", Value=2)]
            err_battle_flag = 2
        }
    }
}
