/*
 * Describes a request whose only content is the required guid under tag 1, always written even
 * when it is 0.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_c2g_deadline_reward_load")]
    public class msg_c2g_deadline_reward_load : IExtensible
    {
        private ulong _guid;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get
            {
                return this._guid;
            }
            set
            {
                this._guid = value;
            }
        }
        /// <summary>
        /// Stores fields with unknown tags so a read-then-write round trip does not drop them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
