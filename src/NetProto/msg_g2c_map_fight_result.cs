/*
 * Carries a status and a separate battle_status, the signed pos, repeated reward lists of items,
 * resources, treasures and trap totems, per-hero results, five lists of point records, money and
 * money_bound values, an optional msg_Captain, unlock_captain ids, attack_cd_tm and
 * server_timestamps. protobuf-net fills the thirteen readonly lists in place, writes the required
 * scalars even at zero, and omits captain when it is null. Tags run from 1 to 19 with no gaps, and
 * tags 16 to 19 need two-byte keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_fight_result")]
    public class msg_g2c_map_fight_result : IExtensible
    {
        /// <summary>
        /// result and battle_result are independent. Both default to 0, so a fresh object reads as
        /// fight_map_end_ok1 with battle_win until each is set.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"fight_map_end_ok1")]
            fight_map_end_ok1 = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        /// <summary>
        /// battle_win is 0 and battle_fail is 1. These numbers, not the names, are what the wire
        /// carries in tag 2.
        /// </summary>
        [ProtoContract(Name = @"battle_status")]
        public enum battle_status
        {
            [ProtoEnum(Name = @"battle_win")]
            battle_win = 0,
            [ProtoEnum(Name = @"battle_fail")]
            battle_fail = 1
        }

        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private battle_status _battle_result;
        [ProtoMember(2, IsRequired = true, Name = @"battle_result", DataFormat = DataFormat.TwosComplement)]
        public battle_status battle_result
        {
            get { return _battle_result; }
            set { _battle_result = value; }
        }

        /// <summary>
        /// Signed and encoded as TwosComplement: a negative pos takes ten varint bytes, and a zero
        /// pos is written as 0x18 0x00.
        /// </summary>
        private int _pos;
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private readonly List<msg_item> _reward_item = new List<msg_item>();
        [ProtoMember(4, Name = @"reward_item", DataFormat = DataFormat.Default)]
        public List<msg_item> reward_item
        {
            get { return _reward_item; }
        }

        private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
        [ProtoMember(5, Name = @"reward_res", DataFormat = DataFormat.Default)]
        public List<msg_RewardRes> reward_res
        {
            get { return _reward_res; }
        }

        private readonly List<msg_treasure> _reward_treasure = new List<msg_treasure>();
        [ProtoMember(6, Name = @"reward_treasure", DataFormat = DataFormat.Default)]
        public List<msg_treasure> reward_treasure
        {
            get { return _reward_treasure; }
        }

        private readonly List<msg_TrapTotem> _reward_trap_totem = new List<msg_TrapTotem>();
        [ProtoMember(7, Name = @"reward_trap_totem", DataFormat = DataFormat.Default)]
        public List<msg_TrapTotem> reward_trap_totem
        {
            get { return _reward_trap_totem; }
        }

        /// <summary>
        /// Each per-hero entry is a msg_MapHeroesFightResult submessage written under key 0x42 (tag
        /// 8, length-delimited).
        /// </summary>
        private readonly List<msg_MapHeroesFightResult> _hero = new List<msg_MapHeroesFightResult>();
        [ProtoMember(8, Name = @"hero", DataFormat = DataFormat.Default)]
        public List<msg_MapHeroesFightResult> hero
        {
            get { return _hero; }
        }

        /// <summary>
        /// The five point lists at tags 9 to 13 use distinct types, so an entry belongs to a list
        /// by its tag, not by its content. An empty list writes nothing.
        /// </summary>
        private readonly List<msg_BoxPoint> _BoxPointArr = new List<msg_BoxPoint>();
        [ProtoMember(9, Name = @"BoxPointArr", DataFormat = DataFormat.Default)]
        public List<msg_BoxPoint> BoxPointArr
        {
            get { return _BoxPointArr; }
        }

        private readonly List<msg_PvpPoint> _PvpPointArr = new List<msg_PvpPoint>();
        [ProtoMember(10, Name = @"PvpPointArr", DataFormat = DataFormat.Default)]
        public List<msg_PvpPoint> PvpPointArr
        {
            get { return _PvpPointArr; }
        }

        private readonly List<msg_BossPoint> _BossPointArr = new List<msg_BossPoint>();
        [ProtoMember(11, Name = @"BossPointArr", DataFormat = DataFormat.Default)]
        public List<msg_BossPoint> BossPointArr
        {
            get { return _BossPointArr; }
        }

        private readonly List<msg_ResPoint> _ResPointArr = new List<msg_ResPoint>();
        [ProtoMember(12, Name = @"ResPointArr", DataFormat = DataFormat.Default)]
        public List<msg_ResPoint> ResPointArr
        {
            get { return _ResPointArr; }
        }

        private readonly List<msg_DefensePoint> _DefensePointArr = new List<msg_DefensePoint>();
        [ProtoMember(13, Name = @"DefensePointArr", DataFormat = DataFormat.Default)]
        public List<msg_DefensePoint> DefensePointArr
        {
            get { return _DefensePointArr; }
        }

        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(14, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Unlike money, money_bound holds signed ints, so -1 is sign-extended to ten varint bytes,
        /// while money's uint values never are. Tag 15 still fits in a one-byte key, 0x78.
        /// </summary>
        private readonly List<int> _money_bound = new List<int>();
        [ProtoMember(15, Name = @"money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get { return _money_bound; }
        }

        /// <summary>
        /// Optional with DefaultValue(null): protobuf-net skips tag 16 when captain is null and
        /// leaves it null when the tag is absent, so check for null before reading it. When
        /// present, its key is 0x82 0x01.
        /// </summary>
        private msg_Captain _captain = null;
        [DefaultValue(null)]
        [ProtoMember(16, IsRequired = false, Name = @"captain", DataFormat = DataFormat.Default)]
        public msg_Captain captain
        {
            get { return _captain; }
            set { _captain = value; }
        }

        /// <summary>
        /// Unsigned ids, each written under key 0x88 0x01 (tag 17) and appended through the getter
        /// during reading.
        /// </summary>
        private readonly List<uint> _unlock_captain = new List<uint>();
        [ProtoMember(17, Name = @"unlock_captain", DataFormat = DataFormat.TwosComplement)]
        public List<uint> unlock_captain
        {
            get { return _unlock_captain; }
        }

        /// <summary>
        /// A required uint at tag 18, written even when 0. Its key alone takes two bytes, 0x90
        /// 0x01, and a value of 300 would follow as 0xAC 0x02.
        /// </summary>
        private uint _attack_cd_tm;
        [ProtoMember(18, IsRequired = true, Name = @"attack_cd_tm", DataFormat = DataFormat.TwosComplement)]
        public uint attack_cd_tm
        {
            get { return _attack_cd_tm; }
            set { _attack_cd_tm = value; }
        }

        /// <summary>
        /// Tag 19, with key 0x98 0x01, is the last declared field, so any later tags go to
        /// extensionObject.
        /// </summary>
        private ulong _server_timestamps;
        [ProtoMember(19, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
