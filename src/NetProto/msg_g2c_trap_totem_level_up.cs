/*
 * Carries two required unsigned fields, a list of unsigned numbers and a required unsigned 64-bit
 * server_timestamps through protobuf-net. Unknown fields are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_trap_totem_level_up")]
    public class msg_g2c_trap_totem_level_up : IExtensible
    {
        private uint _result;
        /// <summary>
        /// Required, so the result is written even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _id;
        /// <summary>
        /// Required as well, so id is present in every encoded message.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        private readonly List<uint> _money = new List<uint>();
        /// <summary>
        /// Unpacked, so each element is its own tag-3 varint entry, and decoding appends them in
        /// order.
        /// </summary>
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private ulong _server_timestamps;
        /// <summary>
        /// The ulong varint carries the full 64-bit range and is written even when 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
