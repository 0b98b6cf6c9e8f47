/*
 * Describes a request holding just the player guid under tag 1, required and so written even at 0.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_c2g_get_building_info")]
    public class msg_c2g_get_building_info : IExtensible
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
        /// Unknown fields read from the wire are kept here and re-emitted when the message is
        /// written again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
