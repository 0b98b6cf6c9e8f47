/*
 * Carries a status result, the signed pos, repeated reward and money values, building, trap-totem
 * and hero lists, one optional msg_Captain and a required server_timestamps. protobuf-net fills
 * the readonly lists in place and writes the required scalars even at zero. CaptainInfo is the
 * only member that may be left out of the message entirely.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_attack")]
    public class msg_g2c_map_attack : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {
            /// <summary>
            /// map_attack_ok is 0, so it is the default result and the value a message encodes when
            /// result is never set.
            /// </summary>
            [ProtoEnum(Name = @"map_attack_ok")]
            map_attack_ok = 0,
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

        /// <summary>
        /// pos is a signed int sent as TwosComplement, so -1 costs ten varint bytes. Zero still
        /// goes out because the field is required.
        /// </summary>
        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private readonly List<uint> _reward = new List<uint>();
        [ProtoMember(3, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
        public List<uint> reward
        {
            get { return _reward; }
        }

        private readonly List<msg_PlayerBuildingInfo> _buildingInfo = new List<msg_PlayerBuildingInfo>();
        [ProtoMember(4, Name = @"buildingInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        private readonly List<msg_PlayerTrapTotem> _traptotemInfo = new List<msg_PlayerTrapTotem>();
        [ProtoMember(5, Name = @"traptotemInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerTrapTotem> traptotemInfo
        {
            get { return _traptotemInfo; }
        }

        /// <summary>
        /// Null by default and marked not required with DefaultValue(null). protobuf-net omits tag
        /// 6 when it is null and leaves it null when the tag is absent, so readers must check for
        /// null before use.
        /// </summary>
        private msg_Captain _CaptainInfo = null;
        [DefaultValue(null)]
        [ProtoMember(6, IsRequired = false, Name = @"CaptainInfo", DataFormat = DataFormat.Default)]
        public msg_Captain CaptainInfo
        {
            get { return _CaptainInfo; }
            set { _CaptainInfo = value; }
        }

        private readonly List<msg_MapFightHeroes> _HeroInfo = new List<msg_MapFightHeroes>();
        [ProtoMember(7, Name = @"HeroInfo", DataFormat = DataFormat.Default)]
        public List<msg_MapFightHeroes> HeroInfo
        {
            get { return _HeroInfo; }
        }

        /// <summary>
        /// money sits at tag 8 while reward sits at tag 3. Both are plain unsigned varint lists
        /// with one key per element.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(8, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private ulong _server_timestamps;
        [ProtoMember(9, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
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
