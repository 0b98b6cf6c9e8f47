/*
 * Describes a reply made of required guid, server_timestamps and result fields and a buildingArray
 * list of nested msg_BuildingInfo messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable]
    [ProtoContract(Name = "msg_g2c_get_building_info")]
    public class msg_g2c_get_building_info : IExtensible
    {
        [ProtoContract(Name = "status")]
        public enum status
        {

            [ProtoEnum(Name = "success", Value = 0)]
            success,

            [ProtoEnum(Name = "failed", Value = 1)]
            failed
        }

        private ulong _guid;

        private ulong _server_timestamps;

        private readonly List<msg_BuildingInfo> _buildingArray = new List<msg_BuildingInfo>();

        private msg_g2c_get_building_info.status _result;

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

        [ProtoMember(2, IsRequired = true, Name = "server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get
            {
                return this._server_timestamps;
            }
            set
            {
                this._server_timestamps = value;
            }
        }

        /// <summary>
        /// Each list entry is written as its own length-prefixed submessage under tag 3, ahead of
        /// result at tag 4; an empty list writes nothing, and the readonly field means it is never
        /// null.
        /// </summary>
        [ProtoMember(3, Name = "buildingArray", DataFormat = DataFormat.Default)]
        public List<msg_BuildingInfo> buildingArray
        {
            get
            {
                return this._buildingArray;
            }
        }

        /// <summary>
        /// Required, so success, value 0, is always sent; the status enum has just two members,
        /// success at 0 and failed at 1.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = "result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_get_building_info.status result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }
        /// <summary>
        /// Unknown tags read into this object are kept here and re-sent when it is serialized
        /// again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
