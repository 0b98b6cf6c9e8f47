/*
 * Defines a protobuf-net reply with a required result code, a repeated list of chapter numbers and
 * a required server time value. The scalars are always emitted, and the list is omitted from the
 * output when it is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_guide_load")]
    public class msg_g2c_guide_load : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Get-only and never null. Each chapter number is written with its own 0x10 key, so [1, 2]
        /// becomes 10 01 10 02.
        /// </summary>
        private readonly List<uint> _chapter = new List<uint>();
        [ProtoMember(2, Name = @"chapter", DataFormat = DataFormat.TwosComplement)]
        public List<uint> chapter
        {
            get { return _chapter; }
        }

        /// <summary>
        /// Field 3, key 0x18. A value of 300 is written after the key as AC 02.
        /// </summary>
        private ulong _server_timestamps;
        [ProtoMember(3, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
