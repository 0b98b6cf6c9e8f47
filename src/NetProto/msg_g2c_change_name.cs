/*
 * Reply to a name change, carrying the guid, a status result, the name string, a repeated money
 * list and a server_timestamps value. All single-valued fields are required and always written.
 * money is a read-only list that protobuf-net fills in place. The status enum spans wire values 0
 * to 6, with success at 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_change_name")]
    public class msg_g2c_change_name : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private msg_g2c_change_name.status _result;
        [ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_change_name.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private string _name;
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The list is created once and never replaced. protobuf-net adds each decoded element to
        /// it, so no setter is needed, and deserializing into an instance that already holds
        /// entries appends to them.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        /// <summary>
        /// Not packed: each element is written as its own key byte 0x20 followed by a varint. An
        /// empty list writes nothing for tag 4.
        /// </summary>
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private ulong _server_timestamps;
        /// <summary>
        /// Although declared last, this is tag 5. Field order on the wire follows tag numbers, not
        /// declaration order.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// success is 0, the value a new instance's result holds. The other six members run from 1
        /// to 6, and each number is what the wire carries.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [ProtoEnum(Name = @"repeat", Value = 2)]
            repeat = 2,

            [ProtoEnum(Name = @"illegal", Value = 3)]
            illegal = 3,

            [ProtoEnum(Name = @"len_err", Value = 4)]
            len_err = 4,

            [ProtoEnum(Name = @"ban_word", Value = 5)]
            ban_word = 5,

            [ProtoEnum(Name = @"no_enough_res", Value = 6)]
            no_enough_res = 6,
        }
    }
}
