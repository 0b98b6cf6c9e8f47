/*
 * Carries a msg_response result and seven repeated lists (money, reward_res, hero, item, trap,
 * treasure and captain) at tags 2 to 8. The lists mirror those of msg_g2c_mail_receive_all but sit
 * one tag lower because there is no mailids field. As a result, the two types are not
 * wire-compatible for these fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_mail_receive_attachment")]
    public class msg_g2c_mail_receive_attachment : IExtensible
    {
        private msg_response _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_response result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// money is the only primitive list here. Each value is a varint under key 0x10, so [5, 7]
        /// encodes as 0x10 0x05 0x10 0x07.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(2, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Submessage lists like this one are written as length-delimited entries, each under key
        /// 0x1A for tag 3. The list is getter-only, so protobuf-net appends to the existing
        /// instance.
        /// </summary>
        private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
        [ProtoMember(3, Name = @"reward_res", DataFormat = DataFormat.Default)]
        public List<msg_RewardRes> reward_res
        {
            get { return _reward_res; }
        }

        private readonly List<msg_Heros> _hero = new List<msg_Heros>();
        [ProtoMember(4, Name = @"hero", DataFormat = DataFormat.Default)]
        public List<msg_Heros> hero
        {
            get { return _hero; }
        }

        private readonly List<msg_item> _item = new List<msg_item>();
        [ProtoMember(5, Name = @"item", DataFormat = DataFormat.Default)]
        public List<msg_item> item
        {
            get { return _item; }
        }

        private readonly List<msg_TrapTotem> _trap = new List<msg_TrapTotem>();
        [ProtoMember(6, Name = @"trap", DataFormat = DataFormat.Default)]
        public List<msg_TrapTotem> trap
        {
            get { return _trap; }
        }

        private readonly List<msg_treasure> _treasure = new List<msg_treasure>();
        [ProtoMember(7, Name = @"treasure", DataFormat = DataFormat.Default)]
        public List<msg_treasure> treasure
        {
            get { return _treasure; }
        }

        /// <summary>
        /// Tag 8 as a length-delimited field gives key byte 0x42 for each captain entry.
        /// </summary>
        private readonly List<msg_Captain> _captain = new List<msg_Captain>();
        [ProtoMember(8, Name = @"captain", DataFormat = DataFormat.Default)]
        public List<msg_Captain> captain
        {
            get { return _captain; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
