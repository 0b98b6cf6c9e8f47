/*
 * Carries a protobuf-net message made of two required unsigned fields, an optional nested
 * msg_NewTask and seven repeated fields. One repeated field holds unsigned numbers and the other
 * six hold nested messages. Required fields are always written, the optional one only when it is
 * non-null, and each list writes one entry per element. The lists are created with the instance
 * and have no setters, so decoding adds to them and callers fill them by adding too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_quest_reward")]
    public class msg_g2c_quest_reward : IExtensible
    {
        private uint _result;
        /// <summary>
        /// Required, so 0 is written rather than omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _data_id;
        /// <summary>
        /// Also required, so data_id is present in every encoded message, even when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"data_id", DataFormat = DataFormat.TwosComplement)]
        public uint data_id
        {
            get { return _data_id; }
            set { _data_id = value; }
        }

        private msg_NewTask _next = null;
        /// <summary>
        /// Null by default and skipped on write while null. DefaultValue(null) matches that
        /// starting value.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"next", DataFormat = DataFormat.Default)]
        public msg_NewTask next
        {
            get { return _next; }
            set { _next = value; }
        }

        private readonly List<uint> _money = new List<uint>();
        /// <summary>
        /// Elements go on the wire in list order, and decoding keeps that order.
        /// </summary>
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
        /// <summary>
        /// Nested messages are length-prefixed. Tags 5 to 9 must stay as they are for the other
        /// side to match the fields.
        /// </summary>
        [ProtoMember(5, Name = @"reward_res", DataFormat = DataFormat.Default)]
        public List<msg_RewardRes> reward_res
        {
            get { return _reward_res; }
        }

        private readonly List<msg_Heros> _reward_hero = new List<msg_Heros>();
        [ProtoMember(6, Name = @"reward_hero", DataFormat = DataFormat.Default)]
        public List<msg_Heros> reward_hero
        {
            get { return _reward_hero; }
        }

        private readonly List<msg_item> _reward_item = new List<msg_item>();
        [ProtoMember(7, Name = @"reward_item", DataFormat = DataFormat.Default)]
        public List<msg_item> reward_item
        {
            get { return _reward_item; }
        }

        private readonly List<msg_TrapTotem> _reward_trap_totem = new List<msg_TrapTotem>();
        [ProtoMember(8, Name = @"reward_trap_totem", DataFormat = DataFormat.Default)]
        public List<msg_TrapTotem> reward_trap_totem
        {
            get { return _reward_trap_totem; }
        }

        private readonly List<msg_treasure> _reward_treasure = new List<msg_treasure>();
        [ProtoMember(9, Name = @"reward_treasure", DataFormat = DataFormat.Default)]
        public List<msg_treasure> reward_treasure
        {
            get { return _reward_treasure; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Holds any fields read from the wire that no ProtoMember here claims, so serializing the
        /// object again writes them back.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
