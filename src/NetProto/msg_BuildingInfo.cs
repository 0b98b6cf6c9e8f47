/*
 * One building's record as a protobuf-net contract: id, data id, creation and level-up times, grid
 * position and a new flag. Fields 1 to 6 are required and written every time; isNew is the only
 * optional one.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="msg_BuildingInfo")]
    public class msg_BuildingInfo : IExtensible
    {
        private int _buildingId;
        private uint _dataId;
        private ulong _createTime;
        private ulong _levelUpTime;
        private int _posX;
        private int _posY;
        private uint _isNew;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// buildingId is signed; with TwosComplement a negative value is written as a ten-byte
        /// varint, since no zigzag step is applied.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="buildingId", DataFormat=DataFormat.TwosComplement)]
        public int buildingId
        {
            get
            {
                return this._buildingId;
            }
            set
            {
                this._buildingId = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="dataId", DataFormat=DataFormat.TwosComplement)]
        public uint dataId
        {
            get
            {
                return this._dataId;
            }
            set
            {
                this._dataId = value;
            }
        }

        /// <summary>
        /// Both times are ulong varints; this contract fixes no unit for them, so both ends must
        /// agree on one.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="createTime", DataFormat=DataFormat.TwosComplement)]
        public ulong createTime
        {
            get
            {
                return this._createTime;
            }
            set
            {
                this._createTime = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="levelUpTime", DataFormat=DataFormat.TwosComplement)]
        public ulong levelUpTime
        {
            get
            {
                return this._levelUpTime;
            }
            set
            {
                this._levelUpTime = value;
            }
        }

        /// <summary>
        /// Positions are signed ints, so negative coordinates are accepted, but each one costs ten
        /// bytes on the wire.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="posX", DataFormat=DataFormat.TwosComplement)]
        public int posX
        {
            get
            {
                return this._posX;
            }
            set
            {
                this._posX = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="posY", DataFormat=DataFormat.TwosComplement)]
        public int posY
        {
            get
            {
                return this._posY;
            }
            set
            {
                this._posY = value;
            }
        }

        /// <summary>
        /// Optional with a default of 0; a message that lacks field 7 reads back with isNew at 0.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="isNew", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint isNew
        {
            get
            {
                return this._isNew;
            }
            set
            {
                this._isNew = value;
            }
        }
    }
}
