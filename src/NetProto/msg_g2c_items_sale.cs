/*
 * Carries a status result, the signed itemid and a repeated money list as protobuf fields 1 to 3.
 * It also has a hook that keeps unknown tags so they survive re-serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_items_sale")]
    public class msg_g2c_items_sale : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"success")]
            success = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        /// <summary>
        /// This field is required and defaults to success (0), so it is written even when never
        /// assigned.
        /// </summary>
        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _itemid;
        [ProtoMember(2, IsRequired = true, Name = @"itemid", DataFormat = DataFormat.TwosComplement)]
        public int itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        /// <summary>
        /// A getter-only list that protobuf-net fills in place. It stays empty when field 3 is
        /// absent, and each value is written under its own key, 0x18.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
