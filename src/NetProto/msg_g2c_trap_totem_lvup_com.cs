/*
 * Protobuf-net contract for a server reply that carries a result status, an id, a list of money
 * amounts, a user level and a server timestamp. The tag numbers 1 to 5 fix the wire layout, so
 * renumbering or retyping a member breaks decoding against the peer. Tags this class does not know
 * are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_trap_totem_lvup_com")]
    public class msg_g2c_trap_totem_lvup_com : IExtensible
    {
        /// <summary>
        /// Sent as its integer value, so 0, 1 and 2 must match the peer's numbering.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {
            [ProtoEnum(Name = @"err_no")]
            err_no = 0,
            [ProtoEnum(Name = @"err_time_not_arrive")]
            err_time_not_arrive = 1,
            [ProtoEnum(Name = @"failed")]
            failed = 2
        }

        private status _result;
        /// <summary>
        /// IsRequired makes this field always written, even when it holds err_no (0).
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// There is no setter: protobuf-net appends decoded values to this list, which is never
        /// null and stays empty when tag 3 is absent.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private uint _user_level;
        [ProtoMember(4, IsRequired = true, Name = @"user_level", DataFormat = DataFormat.TwosComplement)]
        public uint user_level
        {
            get { return _user_level; }
            set { _user_level = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(5, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
