/*
 * Protobuf-net message contract carrying a required guid plus two required signed ints, itemid and
 * count, as fields 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_items_compose_and_use")]
    public class msg_c2g_items_compose_and_use : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// itemid and count are signed but encoded without zigzag, so a negative value costs ten
        /// bytes on the wire while 300 takes two.
        /// </summary>
        private int _itemid;
        [ProtoMember(2, IsRequired = true, Name = @"itemid", DataFormat = DataFormat.TwosComplement)]
        public int itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }

        private int _count;
        /// <summary>
        /// count has no range check here; whatever int the caller sets, including 0 or a negative
        /// number, is serialized as is.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
