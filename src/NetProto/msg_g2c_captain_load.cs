/*
 * Defines a protobuf-net reply that returns a result code, a list of msg_Captain entries and a
 * server time value. result and the timestamp are always written. The list is repeated, and each
 * msg_Captain is embedded as its own length-prefixed sub-message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_captain_load")]
    public class msg_g2c_captain_load : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// DataFormat.Default stores each element as a nested message under key 0x12, with its byte
        /// length in front. An empty list writes nothing.
        /// </summary>
        private readonly List<msg_Captain> _captain_array = new List<msg_Captain>();
        [ProtoMember(2, Name = @"captain_array", DataFormat = DataFormat.Default)]
        public List<msg_Captain> captain_array
        {
            get { return _captain_array; }
        }

        private ulong _server_timestamps;
        [ProtoMember(3, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        /// <summary>
        /// Keeps undeclared fields from the wire so that a read followed by a write does not lose
        /// them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
