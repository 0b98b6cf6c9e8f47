/*
 * Server reply with a uint result, buy_times, remain_times and a money list under tags 1 to 4.
 * Here buy_times is tag 2 and remain_times is tag 3, the reverse of msg_g2c_pveact_load_base, so
 * copying values between the two by tag number would swap the counters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_pveact_buy_times")]
    public class msg_g2c_pveact_buy_times : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Required, so 0 is still written, and a new instance starts at 0 for both counters.
        /// </summary>
        private uint _buy_times;
        [ProtoMember(2, IsRequired = true, Name = @"buy_times", DataFormat = DataFormat.TwosComplement)]
        public uint buy_times
        {
            get { return _buy_times; }
            set { _buy_times = value; }
        }

        private uint _remain_times;
        [ProtoMember(3, IsRequired = true, Name = @"remain_times", DataFormat = DataFormat.TwosComplement)]
        public uint remain_times
        {
            get { return _remain_times; }
            set { _remain_times = value; }
        }

        /// <summary>
        /// Empty when tag 4 is absent.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
