/*
 * Protobuf-net contract for a reply that holds a plain uint result code, a signed id and a server
 * timestamp; all three tags are required and always written.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_trap_totem_set")]
    public class msg_g2c_trap_totem_set : IExtensible
    {
        /// <summary>
        /// A raw number with no enum, so any value the peer sends is accepted.
        /// </summary>
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// A signed int encoded as a varint, so a negative id takes ten bytes on the wire.
        /// </summary>
        private int _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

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
