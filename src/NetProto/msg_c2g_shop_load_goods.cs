using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_shop_load_goods")]
    public class msg_c2g_shop_load_goods : IExtensible
    {
        private ulong _charguid;
        [ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        /// <summary>
        /// Shares its field layout with msg_c2g_shop_refresh_goods, so the byte stream alone cannot
        /// tell the two apart. The message type must be known from context before decoding.
        /// </summary>
        private uint _shop_id;
        [ProtoMember(2, IsRequired = true, Name = @"shop_id", DataFormat = DataFormat.TwosComplement)]
        public uint shop_id
        {
            get { return _shop_id; }
            set { _shop_id = value; }
        }

        /// <summary>
        /// Unknown-field store.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
