using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_shop_buy_goods")]
    public class msg_c2g_shop_buy_goods : IExtensible
    {
        private ulong _charguid;
        [ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        /// <summary>
        /// shop_id and goods_id are independent uints; nothing in this type ties a goods_id to a
        /// shop_id.
        /// </summary>
        private uint _shop_id;
        [ProtoMember(2, IsRequired = true, Name = @"shop_id", DataFormat = DataFormat.TwosComplement)]
        public uint shop_id
        {
            get { return _shop_id; }
            set { _shop_id = value; }
        }

        private uint _goods_id;
        [ProtoMember(3, IsRequired = true, Name = @"goods_id", DataFormat = DataFormat.TwosComplement)]
        public uint goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }

        /// <summary>
        /// goods_num has no bounds check here, and 0 is still written because required fields are
        /// never skipped.
        /// </summary>
        private uint _goods_num;
        [ProtoMember(4, IsRequired = true, Name = @"goods_num", DataFormat = DataFormat.TwosComplement)]
        public uint goods_num
        {
            get { return _goods_num; }
            set { _goods_num = value; }
        }

        /// <summary>
        /// Lazily allocated holder for unrecognized fields.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
