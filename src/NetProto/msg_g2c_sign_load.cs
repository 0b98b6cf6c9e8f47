/*
 * Carries three required unsigned fields, result, sign_day and today_flag, through protobuf-net.
 * It has no lists and no nested messages.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_sign_load")]
    public class msg_g2c_sign_load : IExtensible
    {
        private uint _result;
        /// <summary>
        /// All three fields are required, so each is written on every serialize, even when it is 0.
        /// Presence on the wire therefore says nothing about whether a value was set.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _sign_day;
        [ProtoMember(2, IsRequired = true, Name = @"sign_day", DataFormat = DataFormat.TwosComplement)]
        public uint sign_day
        {
            get { return _sign_day; }
            set { _sign_day = value; }
        }

        private uint _today_flag;
        /// <summary>
        /// The field is a uint, not a bool, so any value up to uint.MaxValue is carried exactly as
        /// sent.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"today_flag", DataFormat = DataFormat.TwosComplement)]
        public uint today_flag
        {
            get { return _today_flag; }
            set { _today_flag = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
