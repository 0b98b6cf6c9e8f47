/*
 * Reply carrying the guid, a server_timestamps value, a status result, a ulong tarver_tm and a
 * uint tarvern_times. All five fields are required and written as varints under tags 1 to 5. The
 * nested status enum has success at 0 and failed at 1.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_load_info_ex")]
    public class msg_g2c_load_info_ex : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private msg_g2c_load_info_ex.status _result;
        /// <summary>
        /// A new instance holds 0, which is success, until result is assigned.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_load_info_ex.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private ulong _tarver_tm;
        /// <summary>
        /// ulong varint under tag 4 (key 0x20). Required, so 0 is still sent as 20 00, and the
        /// largest ulong takes ten bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"tarver_tm", DataFormat = DataFormat.TwosComplement)]
        public ulong tarver_tm
        {
            get { return _tarver_tm; }
            set { _tarver_tm = value; }
        }

        private uint _tarvern_times;
        /// <summary>
        /// uint varint under tag 5 (key 0x28). The value takes one byte up to 127 and at most five
        /// bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"tarvern_times", DataFormat = DataFormat.TwosComplement)]
        public uint tarvern_times
        {
            get { return _tarvern_times; }
            set { _tarvern_times = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// success is 0 and failed is 1. These numbers, not the member names, travel on the wire.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }

}
