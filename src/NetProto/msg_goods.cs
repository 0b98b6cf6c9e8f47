/*
 * Protobuf-net contract of six required uint members under tags 1 to 6: goods_id, three more
 * goods_ values and two money_ values.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_goods")]
    public class msg_goods : IExtensible
    {
        private uint _goods_id;
        /// <summary>
        /// Required, so a zero value is still written and the peer cannot tell an unset field from
        /// 0 by its absence.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"goods_id", DataFormat = DataFormat.TwosComplement)]
        public uint goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }

        /// <summary>
        /// Every uint here is a varint, so a small value such as 5 takes one byte and values from
        /// 128 up take two or more.
        /// </summary>
        private uint _goods_t;
        [ProtoMember(2, IsRequired = true, Name = @"goods_t", DataFormat = DataFormat.TwosComplement)]
        public uint goods_t
        {
            get { return _goods_t; }
            set { _goods_t = value; }
        }

        private uint _goods_v;
        [ProtoMember(3, IsRequired = true, Name = @"goods_v", DataFormat = DataFormat.TwosComplement)]
        public uint goods_v
        {
            get { return _goods_v; }
            set { _goods_v = value; }
        }

        private uint _goods_n;
        [ProtoMember(4, IsRequired = true, Name = @"goods_n", DataFormat = DataFormat.TwosComplement)]
        public uint goods_n
        {
            get { return _goods_n; }
            set { _goods_n = value; }
        }

        /// <summary>
        /// The money_ pair is set apart from the goods_ fields, and nothing in this class ties
        /// their values together.
        /// </summary>
        private uint _money_t;
        [ProtoMember(5, IsRequired = true, Name = @"money_t", DataFormat = DataFormat.TwosComplement)]
        public uint money_t
        {
            get { return _money_t; }
            set { _money_t = value; }
        }

        private uint _money_v;
        [ProtoMember(6, IsRequired = true, Name = @"money_v", DataFormat = DataFormat.TwosComplement)]
        public uint money_v
        {
            get { return _money_v; }
            set { _money_v = value; }
        }

        /// <summary>
        /// Unknown tags that are received are held here and written back out if the same instance
        /// is serialised again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
