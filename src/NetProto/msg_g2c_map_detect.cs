/*
 * Carries a status result, repeated reward values, lists of msg_PlayerBuildingInfo and
 * msg_PlayerTrapTotem, and a required server_timestamps at tag 5. Compared with
 * msg_g2c_map_attack, it has no pos, captain, heroes or money, and its tags are numbered
 * consecutively from 1. The two types therefore cannot be decoded as each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_detect")]
    public class msg_g2c_map_detect : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {
            /// <summary>
            /// map_detect_ok is 0, so an object whose result is never set serializes as
            /// map_detect_ok.
            /// </summary>
            [ProtoEnum(Name = @"map_detect_ok")]
            map_detect_ok = 0,
            [ProtoEnum(Name = @"failed")]
            failed = 1
        }

        private status _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private readonly List<uint> _reward = new List<uint>();
        [ProtoMember(2, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
        public List<uint> reward
        {
            get { return _reward; }
        }

        /// <summary>
        /// Readonly: protobuf-net adds each decoded msg_PlayerBuildingInfo through the getter, and
        /// an empty list writes no tag 3 at all.
        /// </summary>
        private readonly List<msg_PlayerBuildingInfo> _buildingInfo = new List<msg_PlayerBuildingInfo>();
        [ProtoMember(3, Name = @"buildingInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        private readonly List<msg_PlayerTrapTotem> _traptotemInfo = new List<msg_PlayerTrapTotem>();
        [ProtoMember(4, Name = @"traptotemInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerTrapTotem> traptotemInfo
        {
            get { return _traptotemInfo; }
        }

        /// <summary>
        /// Required, so tag 5 is written even when the value is 0.
        /// </summary>
        private ulong _server_timestamps;
        [ProtoMember(5, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
