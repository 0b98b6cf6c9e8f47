/*
 * Defines a protobuf-net reply made of two required unsigned fields, result and dataid, written as
 * varints under the keys 0x08 and 0x10.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_captain_fight_ready")]
    public class msg_g2c_captain_fight_ready : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Required, so a dataid of 0 is still sent, as 10 00, rather than being dropped as a
        /// default.
        /// </summary>
        private uint _dataid;
        [ProtoMember(2, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public uint dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
