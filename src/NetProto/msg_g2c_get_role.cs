/*
 * Reply describing a role: scalar fields such as level, exp, vipLevel, vipExp, attack_cd_tm and
 * nextBuildingId, two bool flags, and three repeated lists (money, money_bound, photo_ids). Every
 * scalar is required, so it is written even at its default value. The lists have no setter and are
 * filled in place by protobuf-net. Tags run from 1 to 16, and tag 16 is the only one whose key
 * takes two bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_get_role")]
    public class msg_g2c_get_role : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private msg_g2c_get_role.status _result;
        /// <summary>
        /// A new instance holds 0, which is success, until result is assigned.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_get_role.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private string _name;
        /// <summary>
        /// Required string under tag 4, written as key 0x22, a length and UTF-8 bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private uint _level;
        [ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        private uint _photo_id;
        [ProtoMember(6, IsRequired = true, Name = @"photo_id", DataFormat = DataFormat.TwosComplement)]
        public uint photo_id
        {
            get { return _photo_id; }
            set { _photo_id = value; }
        }

        private uint _exp;
        [ProtoMember(7, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private uint _vipLevel;
        [ProtoMember(8, IsRequired = true, Name = @"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public uint vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }

        private uint _vipExp;
        [ProtoMember(9, IsRequired = true, Name = @"vipExp", DataFormat = DataFormat.TwosComplement)]
        public uint vipExp
        {
            get { return _vipExp; }
            set { _vipExp = value; }
        }

        /// <summary>
        /// Read-only list. protobuf-net appends each decoded element, so reusing an instance for a
        /// second deserialize keeps the earlier entries.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        /// <summary>
        /// Repeated without packing: every element gets its own key byte 0x50 and varint, and an
        /// empty list writes nothing.
        /// </summary>
        [ProtoMember(10, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }


        private int _nextBuildingId;
        /// <summary>
        /// Signed int in TwosComplement without zigzag. A negative nextBuildingId such as -1 costs
        /// ten bytes, while 0 to 127 cost one.
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name = @"nextBuildingId", DataFormat = DataFormat.TwosComplement)]
        public int nextBuildingId
        {
            get { return _nextBuildingId; }
            set { _nextBuildingId = value; }
        }

        /// <summary>
        /// Holds signed ints, unlike the uint money list. Each negative entry is sign-extended and
        /// costs ten bytes on the wire.
        /// </summary>
        private readonly List<int> _money_bound = new List<int>();
        [ProtoMember(12, Name = @"money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get { return _money_bound; }
        }

        /// <summary>
        /// Read-only list under tag 13, filled element by element in the same unpacked way as
        /// money.
        /// </summary>
        private readonly List<uint> _photo_ids = new List<uint>();
        [ProtoMember(13, Name = @"photo_ids", DataFormat = DataFormat.TwosComplement)]
        public List<uint> photo_ids
        {
            get { return _photo_ids; }
        }

        private uint _attack_cd_tm;
        /// <summary>
        /// Required, so attack_cd_tm is written even when 0, as the two bytes 70 00.
        /// </summary>
        [ProtoMember(14, IsRequired = true, Name = @"attack_cd_tm", DataFormat = DataFormat.TwosComplement)]
        public uint attack_cd_tm
        {
            get { return _attack_cd_tm; }
            set { _attack_cd_tm = value; }
        }

        private bool _bind_fb;
        /// <summary>
        /// A bool with DataFormat.Default is a varint of 0 or 1. Being required, it is sent even
        /// when false, as 78 00 under tag 15.
        /// </summary>
        [ProtoMember(15, IsRequired = true, Name = @"bind_fb", DataFormat = DataFormat.Default)]
        public bool bind_fb
        {
            get { return _bind_fb; }
            set { _bind_fb = value; }
        }

        private bool _bind_google;
        /// <summary>
        /// Tag 16 is 16 &lt;&lt; 3 = 128, which no longer fits in one varint byte. The key is
        /// therefore 80 01, so this field always costs three bytes.
        /// </summary>
        [ProtoMember(16, IsRequired = true, Name = @"bind_google", DataFormat = DataFormat.Default)]
        public bool bind_google
        {
            get { return _bind_google; }
            set { _bind_google = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Only two outcomes: success at 0 and failed at 1.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }

}
