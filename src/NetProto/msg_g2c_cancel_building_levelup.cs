/*
 * Defines a protobuf-net reply that gives an outcome flag, a building id, a list of unsigned
 * numbers and a server time value. The three scalars are required and are always emitted. The
 * money list is repeated and unpacked, so it costs nothing on the wire when empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_cancel_building_levelup")]
    public class msg_g2c_cancel_building_levelup : IExtensible
    {
        /// <summary>
        /// The zero member, ok, is what result holds before anything assigns it, because an unset
        /// enum field defaults to 0.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"ok")]
            ok = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _buildId;
        [ProtoMember(2, IsRequired = true, Name = @"buildId", DataFormat = DataFormat.TwosComplement)]
        public uint buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }

        /// <summary>
        /// The list is created with the object and has no setter, so it is never null. Reading into
        /// an instance that already holds values appends to them rather than replacing them.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// This is field 4, so its key byte is 0x20. A value of 1000 follows as E8 07.
        /// </summary>
        private ulong _server_timestamps;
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
