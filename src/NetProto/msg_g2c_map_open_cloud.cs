/*
 * Server reply carrying a RET result, a cloud_id, lists of box, pvp, boss and defense points,
 * money and money_bound lists and a server timestamp under tags 1 to 9. Compared with
 * msg_g2c_map_look_over, it has no resource or act point lists, and the same point types sit under
 * different tag numbers. For example, box points are tag 3 here and tag 1 there, so a payload of
 * one message decoded as the other would put every list in the wrong place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_open_cloud")]
    public class msg_g2c_map_open_cloud : IExtensible
    {
        /// <summary>
        /// RET is an enum sent as its integer varint, and a new instance holds RET's zero value
        /// until it is set or decoded.
        /// </summary>
        private RET _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public RET result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Signed int under TwosComplement: a negative id would go on the wire as a ten-byte
        /// varint, while non-negative ids take one to five bytes.
        /// </summary>
        private int _cloud_id;
        [ProtoMember(2, IsRequired = true, Name = @"cloud_id", DataFormat = DataFormat.TwosComplement)]
        public int cloud_id
        {
            get { return _cloud_id; }
            set { _cloud_id = value; }
        }

        private readonly List<msg_BoxPoint> _BoxPointArr = new List<msg_BoxPoint>();
        [ProtoMember(3, Name = @"BoxPointArr", DataFormat = DataFormat.Default)]
        public List<msg_BoxPoint> BoxPointArr
        {
            get { return _BoxPointArr; }
        }

        private readonly List<msg_PvpPoint> _PvpPointArr = new List<msg_PvpPoint>();
        [ProtoMember(4, Name = @"PvpPointArr", DataFormat = DataFormat.Default)]
        public List<msg_PvpPoint> PvpPointArr
        {
            get { return _PvpPointArr; }
        }

        private readonly List<msg_BossPoint> _BossPointArr = new List<msg_BossPoint>();
        [ProtoMember(5, Name = @"BossPointArr", DataFormat = DataFormat.Default)]
        public List<msg_BossPoint> BossPointArr
        {
            get { return _BossPointArr; }
        }

        private readonly List<msg_DefensePoint> _DefensePointArr = new List<msg_DefensePoint>();
        [ProtoMember(6, Name = @"DefensePointArr", DataFormat = DataFormat.Default)]
        public List<msg_DefensePoint> DefensePointArr
        {
            get { return _DefensePointArr; }
        }

        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(7, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Signed ints, unlike the uints in money; the two lists are separate tags 7 and 8, and
        /// nothing here ties their lengths together.
        /// </summary>
        private readonly List<int> _money_bound = new List<int>();
        [ProtoMember(8, Name = @"money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get { return _money_bound; }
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
