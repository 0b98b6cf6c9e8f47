/*
 * Carries two required unsigned fields and four repeated fields through protobuf-net. One repeated
 * field holds unsigned numbers and the other three hold nested messages. The repeated properties
 * are getter-only lists created with the instance, so both decoding and callers fill them by
 * adding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_sign_result")]
    public class msg_g2c_sign_result : IExtensible
    {
        private uint _result;
        /// <summary>
        /// Required, so a result of 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _sign_day;
        /// <summary>
        /// Required as well, so sign_day appears in every encoded message.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"sign_day", DataFormat = DataFormat.TwosComplement)]
        public uint sign_day
        {
            get { return _sign_day; }
            set { _sign_day = value; }
        }

        private readonly List<uint> _money = new List<uint>();
        /// <summary>
        /// Unpacked, so each unsigned value is a separate tag-3 varint entry.
        /// </summary>
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private readonly List<msg_item> _add_item = new List<msg_item>();
        [ProtoMember(4, Name = @"add_item", DataFormat = DataFormat.Default)]
        public List<msg_item> add_item
        {
            get { return _add_item; }
        }

        private readonly List<msg_RewardRes> _add_money = new List<msg_RewardRes>();
        /// <summary>
        /// Holds msg_RewardRes messages, each length-prefixed. The plain unsigned numbers are in
        /// money at tag 3.
        /// </summary>
        [ProtoMember(5, Name = @"add_money", DataFormat = DataFormat.Default)]
        public List<msg_RewardRes> add_money
        {
            get { return _add_money; }
        }

        private readonly List<msg_Heros> _add_hero = new List<msg_Heros>();
        /// <summary>
        /// Tags 1 to 6 fix the wire layout, so renumbering any of them breaks decoding on the other
        /// side.
        /// </summary>
        [ProtoMember(6, Name = @"add_hero", DataFormat = DataFormat.Default)]
        public List<msg_Heros> add_hero
        {
            get { return _add_hero; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
