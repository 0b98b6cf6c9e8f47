/*
 * Protobuf-net message contract carrying a required guid and a required uint chapter as fields 1
 * and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_guide_chapter_completed")]
    public class msg_c2g_guide_chapter_completed : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _chapter;
        /// <summary>
        /// Field numbers, not property names, identify values on the wire, so renumbering breaks
        /// decoding by the other side; chapter 5 encodes as tag byte 0x10 then 0x05.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"chapter", DataFormat = DataFormat.TwosComplement)]
        public uint chapter
        {
            get { return _chapter; }
            set { _chapter = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
