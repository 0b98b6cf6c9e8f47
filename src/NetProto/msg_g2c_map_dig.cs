/*
 * Carries a status result, the signed pos, unsigned deep and remain_digtimes counters, a repeated
 * money list and a required server_timestamps at tags 1 to 6. All scalars are IsRequired, so
 * protobuf-net writes each one even at zero. money is a readonly list filled in place during
 * reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_dig")]
    public class msg_g2c_map_dig : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {
            /// <summary>
            /// The zero member here is named map_collect_ok, but only the numbers travel on the
            /// wire: 0 for it and 1 for failed.
            /// </summary>
            [ProtoEnum(Name = @"map_collect_ok")]
            map_collect_ok = 0,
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

        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private uint _deep;
        [ProtoMember(3, IsRequired = true, Name = @"deep", DataFormat = DataFormat.TwosComplement)]
        public uint deep
        {
            get { return _deep; }
            set { _deep = value; }
        }

        /// <summary>
        /// remain_digtimes is unsigned, so it cannot be negative. A zero count is still sent
        /// because the field is required.
        /// </summary>
        private uint _remain_digtimes;
        [ProtoMember(4, IsRequired = true, Name = @"remain_digtimes", DataFormat = DataFormat.TwosComplement)]
        public uint remain_digtimes
        {
            get { return _remain_digtimes; }
            set { _remain_digtimes = value; }
        }

        /// <summary>
        /// Each money value goes out under its own key, 0x28 (tag 5, varint).
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(5, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private ulong _server_timestamps;
        [ProtoMember(6, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
