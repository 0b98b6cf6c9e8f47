using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_quest_reward_act")]
    public class msg_c2g_quest_reward_act : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _act_id;
        [ProtoMember(2, IsRequired = true, Name = @"act_id", DataFormat = DataFormat.TwosComplement)]
        public uint act_id
        {
            get { return _act_id; }
            set { _act_id = value; }
        }

        /// <summary>
        /// Unknown-field storage; a null reference here just means nothing unrecognized has been
        /// read yet.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
