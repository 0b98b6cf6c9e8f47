/*
 * Describes a request to destroy a building, naming the player by guid under tag 1 and the
 * building by buildId under tag 2; both are required and always written.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_c2g_destroy_build")]
    public class msg_c2g_destroy_build : IExtensible
    {

        private ulong _guid;

        private uint _buildId;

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
        /// buildId is a 32-bit unsigned varint, so ids up to 127 take one byte and the maximum,
        /// 4294967295, takes five.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "buildId", DataFormat = DataFormat.TwosComplement)]
        public uint buildId
        {
            get
            {
                return this._buildId;
            }
            set
            {
                this._buildId = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
