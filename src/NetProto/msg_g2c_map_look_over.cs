/*
 * Server snapshot of map points grouped by kind: box, pvp, boss, resource, defense and act points
 * in tags 1 to 6, cloud ids in tag 7 and a required server timestamp in tag 8. Every list is
 * readonly and getter-only, so protobuf-net decodes by appending into the existing instances, and
 * a kind with no points simply yields an empty list. Merging a second payload into the same
 * instance adds to these lists rather than replacing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_look_over")]
    public class msg_g2c_map_look_over : IExtensible
    {
        /// <summary>
        /// Each element is a length-prefixed msg_BoxPoint sub-message, and the list keeps wire
        /// order.
        /// </summary>
        private readonly List<msg_BoxPoint> _BoxPointArr = new List<msg_BoxPoint>();
        [ProtoMember(1, Name = @"BoxPointArr", DataFormat = DataFormat.Default)]
        public List<msg_BoxPoint> BoxPointArr
        {
            get { return _BoxPointArr; }
        }

        private readonly List<msg_PvpPoint> _PvpPointArr = new List<msg_PvpPoint>();
        [ProtoMember(2, Name = @"PvpPointArr", DataFormat = DataFormat.Default)]
        public List<msg_PvpPoint> PvpPointArr
        {
            get { return _PvpPointArr; }
        }

        private readonly List<msg_BossPoint> _BossPointArr = new List<msg_BossPoint>();
        [ProtoMember(3, Name = @"BossPointArr", DataFormat = DataFormat.Default)]
        public List<msg_BossPoint> BossPointArr
        {
            get { return _BossPointArr; }
        }

        private readonly List<msg_ResPoint> _ResPointArr = new List<msg_ResPoint>();
        [ProtoMember(4, Name = @"ResPointArr", DataFormat = DataFormat.Default)]
        public List<msg_ResPoint> ResPointArr
        {
            get { return _ResPointArr; }
        }

        private readonly List<msg_DefensePoint> _DefensePointArr = new List<msg_DefensePoint>();
        [ProtoMember(5, Name = @"DefensePointArr", DataFormat = DataFormat.Default)]
        public List<msg_DefensePoint> DefensePointArr
        {
            get { return _DefensePointArr; }
        }

        private readonly List<msg_ActPoint> _ActPointArr = new List<msg_ActPoint>();
        [ProtoMember(6, Name = @"ActPointArr", DataFormat = DataFormat.Default)]
        public List<msg_ActPoint> ActPointArr
        {
            get { return _ActPointArr; }
        }

        /// <summary>
        /// Plain uints, unlike the message lists above; each tag 7 entry is written as its own
        /// varint.
        /// </summary>
        private readonly List<uint> _cloudArr = new List<uint>();
        [ProtoMember(7, Name = @"cloudArr", DataFormat = DataFormat.TwosComplement)]
        public List<uint> cloudArr
        {
            get { return _cloudArr; }
        }

        private ulong _server_timestamps;
        /// <summary>
        /// Required, so tag 8 is always written, even when the timestamp is 0.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        /// <summary>
        /// Holds tags that are not declared here so they survive a decode and re-encode; it is only
        /// created when GetExtensionObject is called with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
