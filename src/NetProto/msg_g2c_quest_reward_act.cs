/*
 * Carries two required unsigned fields and one optional nested msg_item through protobuf-net, with
 * extension storage for unknown fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_quest_reward_act")]
    public class msg_g2c_quest_reward_act : IExtensible
    {
        private uint _result;
        /// <summary>
        /// Fields 1 and 2 are required, so both are written on every serialize, zero values
        /// included.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _act_id;
        [ProtoMember(2, IsRequired = true, Name = @"act_id", DataFormat = DataFormat.TwosComplement)]
        public uint act_id
        {
            get { return _act_id; }
            set { _act_id = value; }
        }

        private msg_item _reward_item = null;
        /// <summary>
        /// This is a single nested message, not a list. It is absent from the wire while null, and
        /// it is null after reading if tag 3 never appears.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"reward_item", DataFormat = DataFormat.Default)]
        public msg_item reward_item
        {
            get { return _reward_item; }
            set { _reward_item = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
