/*
 * Carries a protobuf-net message made of a required RESULT value, an optional single msg_goods, a
 * list of unsigned numbers and four lists of nested messages. The lists belong to the instance and
 * are only ever appended to. Using one object per decoded message keeps entries from different
 * messages from mixing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_shop_buy_goods")]
    public class msg_g2c_shop_buy_goods : IExtensible
    {
        private RESULT _result;
        /// <summary>
        /// RESULT is written as a varint of its numeric value. Because it is required, it is
        /// written even when that value is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public RESULT result
        {
            get { return _result; }
            set { _result = value; }
        }

        private msg_goods _goods = null;
        /// <summary>
        /// Left out of the output while null. A reader gets null when tag 2 is missing.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"goods", DataFormat = DataFormat.Default)]
        public msg_goods goods
        {
            get { return _goods; }
            set { _goods = value; }
        }

        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private readonly List<msg_Heros> _hero = new List<msg_Heros>();
        /// <summary>
        /// Tags 4 to 7 hold nested messages, each length-prefixed, with one entry per list element.
        /// </summary>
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

        private readonly List<msg_treasure> _trea = new List<msg_treasure>();
        /// <summary>
        /// The binary decoder matches this field only by tag 7, so the tag must agree with the
        /// other side.
        /// </summary>
        [ProtoMember(7, Name = @"trea", DataFormat = DataFormat.Default)]
        public List<msg_treasure> trea
        {
            get { return _trea; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
