/*
 * Protobuf-net message contract carrying a required guid, a signed int pos and a required choice
 * from the nested opt enum at fields 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_map_res_levelup")]
    public class msg_c2g_map_res_levelup : IExtensible
    {
        /// <summary>
        /// Serialized by numeric value: normal is 0 and immediately is 1, so an instance whose
        /// is_immediately is never set sends normal.
        /// </summary>
        [ProtoContract(Name = @"opt")]
        public enum opt
        {
            [ProtoEnum(Name = @"normal")]
            normal = 0,
            [ProtoEnum(Name = @"immediately")]
            immediately = 1
        }

        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private opt _is_immediately;
        /// <summary>
        /// Holds an opt value rather than a bool; it is always written, as varint 0 or 1 under tag
        /// 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"is_immediately", DataFormat = DataFormat.TwosComplement)]
        public opt is_immediately
        {
            get { return _is_immediately; }
            set { _is_immediately = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
