/*
 * Protobuf-net message contract carrying a required guid and a required uint heroid at fields 1
 * and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_hero_levelup")]
    public class msg_c2g_hero_levelup : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _heroid;
        /// <summary>
        /// Being required, heroid is written even when it is 0, so a receiver always sees field 2;
        /// a value of 200 encodes as two varint bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"heroid", DataFormat = DataFormat.TwosComplement)]
        public uint heroid
        {
            get { return _heroid; }
            set { _heroid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
