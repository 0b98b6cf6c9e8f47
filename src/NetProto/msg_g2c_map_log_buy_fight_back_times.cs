/*
 * Server reply with a uint result, the updated fight_back_remain_n counter and a list of money
 * values, under tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_log_buy_fight_back_times")]
    public class msg_g2c_map_log_buy_fight_back_times : IExtensible
    {
        /// <summary>
        /// Plain uint rather than an enum, so any varint value decodes into it without being
        /// checked against a fixed set.
        /// </summary>
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _fight_back_remain_n;
        [ProtoMember(2, IsRequired = true, Name = @"fight_back_remain_n", DataFormat = DataFormat.TwosComplement)]
        public uint fight_back_remain_n
        {
            get { return _fight_back_remain_n; }
            set { _fight_back_remain_n = value; }
        }

        /// <summary>
        /// Repeated uint under tag 3, written unpacked as one varint per entry because IsPacked is
        /// not set; entries keep the order they were sent in.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
