/*
 * Bundles a status result and itemid with repeated lists of money values and msg_item,
 * msg_RewardRes, msg_Heros, msg_treasure and msg_TrapTotem entries, ending with a required
 * server_timestampms at tag 10. Every list is readonly and created empty, so protobuf-net appends
 * decoded entries into it and code reading the message never sees a null collection. Scalar fields
 * marked IsRequired are always written, even at their zero defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_items_compose_and_use")]
    public class msg_g2c_items_compose_and_use : IExtensible
    {
        /// <summary>
        /// success is 0, so a default-constructed message reports success until result is set. The
        /// numbers, not the C# names, are what cross the wire.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"success")]
            success = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// itemid is a signed int encoded with TwosComplement. A negative id is sign-extended to
        /// ten varint bytes, while small positive ids take one byte.
        /// </summary>
        private int _itemid;
        [ProtoMember(2, IsRequired = true, Name = @"itemid", DataFormat = DataFormat.TwosComplement)]
        public int itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        private readonly List<uint> _money = new List<uint>();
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

        /// <summary>
        /// add_item and del_item share the msg_item type and differ only by tag, 4 versus 5.
        /// Swapping the tags here would swap the meaning of the two lists for every peer.
        /// </summary>
        private readonly List<msg_item> _del_item = new List<msg_item>();
        [ProtoMember(5, Name = @"del_item", DataFormat = DataFormat.Default)]
        public List<msg_item> del_item
        {
            get { return _del_item; }
        }

        private readonly List<msg_RewardRes> _add_money = new List<msg_RewardRes>();
        [ProtoMember(6, Name = @"add_money", DataFormat = DataFormat.Default)]
        public List<msg_RewardRes> add_money
        {
            get { return _add_money; }
        }

        private readonly List<msg_Heros> _hero = new List<msg_Heros>();
        [ProtoMember(7, Name = @"hero", DataFormat = DataFormat.Default)]
        public List<msg_Heros> hero
        {
            get { return _hero; }
        }

        private readonly List<msg_treasure> _trea = new List<msg_treasure>();
        [ProtoMember(8, Name = @"trea", DataFormat = DataFormat.Default)]
        public List<msg_treasure> trea
        {
            get { return _trea; }
        }

        private readonly List<msg_TrapTotem> _trap = new List<msg_TrapTotem>();
        [ProtoMember(9, Name = @"trap", DataFormat = DataFormat.Default)]
        public List<msg_TrapTotem> trap
        {
            get { return _trap; }
        }

        /// <summary>
        /// Tag 10 as a varint gives key byte 0x50, and a value of 300 then follows as 0xAC 0x02.
        /// </summary>
        private ulong _server_timestampms;
        [ProtoMember(10, IsRequired = true, Name = @"server_timestampms", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
