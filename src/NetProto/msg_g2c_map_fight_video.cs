/*
 * Server reply with a result code, an optional fight video, building entries and a server
 * timestamp, bound to protobuf tags 1 to 4 by protobuf-net attributes; the tag numbers, not the
 * property names, fix the wire layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_fight_video")]
    public class msg_g2c_map_fight_video : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private msg_FightVideoInfo _video = null;
        /// <summary>
        /// If tag 2 is absent, video stays null, and a null video is not written, so readers must
        /// check it before use.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"video", DataFormat = DataFormat.Default)]
        public msg_FightVideoInfo video
        {
            get { return _video; }
            set { _video = value; }
        }

        /// <summary>
        /// Getter-only: decoding appends into this list, so it is never null, and an empty list
        /// means tag 3 was absent.
        /// </summary>
        private readonly List<msg_PlayerBuildingInfo> _buildingInfo = new List<msg_PlayerBuildingInfo>();
        [ProtoMember(3, Name = @"buildingInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        private ulong _server_timestamps;
        [ProtoMember(4, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
