/*
 * Carries a required RESULT value and a repeated list of msg_goods for protobuf-net, plus
 * extension storage for fields it does not name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_shop_load_goods")]
    public class msg_g2c_shop_load_goods : IExtensible
    {
        private RESULT _result;
        /// <summary>
        /// Required, so the result is written even for the enum's zero value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public RESULT result
        {
            get { return _result; }
            set { _result = value; }
        }

        private readonly List<msg_goods> _goods = new List<msg_goods>();
        /// <summary>
        /// An empty list writes nothing, so a reader cannot tell an empty list from a missing
        /// field.
        /// </summary>
        [ProtoMember(2, Name = @"goods", DataFormat = DataFormat.Default)]
        public List<msg_goods> goods
        {
            get { return _goods; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
