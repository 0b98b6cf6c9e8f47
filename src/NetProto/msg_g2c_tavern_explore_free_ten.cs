/*
 * Carries a required msg_result and three repeated fields through protobuf-net: msg_Heros,
 * msg_item and unsigned numbers. It has no count or time fields, only the result and the three
 * lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_tavern_explore_free_ten")]
    public class msg_g2c_tavern_explore_free_ten : IExtensible
    {
        private msg_result _result;
        /// <summary>
        /// Required, so the result is written even when its numeric value is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_result result
        {
            get { return _result; }
            set { _result = value; }
        }

        private readonly List<msg_Heros> _heroes = new List<msg_Heros>();
        /// <summary>
        /// The lists are getter-only, so decoding appends to them. An empty list is simply absent
        /// from the output.
        /// </summary>
        [ProtoMember(2, Name = @"heroes", DataFormat = DataFormat.Default)]
        public List<msg_Heros> heroes
        {
            get { return _heroes; }
        }

        private readonly List<msg_item> _items = new List<msg_item>();
        [ProtoMember(3, Name = @"items", DataFormat = DataFormat.Default)]
        public List<msg_item> items
        {
            get { return _items; }
        }

        private readonly List<uint> _money = new List<uint>();
        /// <summary>
        /// Each unsigned value becomes its own tag-4 varint entry.
        /// </summary>
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
