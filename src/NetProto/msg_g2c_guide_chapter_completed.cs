/*
 * Defines a protobuf-net message whose only field is a required unsigned server time value,
 * written under key 0x08.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_guide_chapter_completed")]
    public class msg_g2c_guide_chapter_completed : IExtensible
    {
        /// <summary>
        /// Because the field is required, even 0 is written, as 08 00.
        /// </summary>
        private ulong _server_timestamps;
        [ProtoMember(1, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
