/*
 * Carries a required msg_result, a required unsigned count and three required unsigned 64-bit
 * values for protobuf-net. Every field is required, so all five tags are written on every
 * serialize, zeros included. A decoded message therefore always has values for all fields, as long
 * as the sender used this same contract.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_tavern_base")]
    public class msg_g2c_tavern_base : IExtensible
    {
        private msg_result _result;
        /// <summary>
        /// TwosComplement writes this field as a varint of its numeric value, not as a
        /// length-prefixed nested message.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_result result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _explore_free_times;
        /// <summary>
        /// Required, so a count of 0 is still sent.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"explore_free_times", DataFormat = DataFormat.TwosComplement)]
        public uint explore_free_times
        {
            get { return _explore_free_times; }
            set { _explore_free_times = value; }
        }

        private ulong _explore_free_tm;
        /// <summary>
        /// The three ulong fields use unsigned varints, so values up to ulong.MaxValue round-trip
        /// unchanged.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"explore_free_tm", DataFormat = DataFormat.TwosComplement)]
        public ulong explore_free_tm
        {
            get { return _explore_free_tm; }
            set { _explore_free_tm = value; }
        }

        private ulong _explore_one_tm;
        [ProtoMember(4, IsRequired = true, Name = @"explore_one_tm", DataFormat = DataFormat.TwosComplement)]
        public ulong explore_one_tm
        {
            get { return _explore_one_tm; }
            set { _explore_one_tm = value; }
        }

        private ulong _server_timestampms;
        /// <summary>
        /// Tag 5 follows the other ulong fields. Changing this tag number breaks matching with the
        /// other side.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"server_timestampms", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
