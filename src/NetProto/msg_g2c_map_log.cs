/*
 * Server reply carrying a list of log entries, a fight_back_remain_n counter and a server
 * timestamp under protobuf tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_log")]
    public class msg_g2c_map_log : IExtensible
    {
        /// <summary>
        /// Repeated tag 1: each msg_LogInfos read from the wire is appended in order to this list,
        /// which is never null.
        /// </summary>
        private readonly List<msg_LogInfos> _logArr = new List<msg_LogInfos>();
        [ProtoMember(1, Name = @"logArr", DataFormat = DataFormat.Default)]
        public List<msg_LogInfos> logArr
        {
            get { return _logArr; }
        }

        /// <summary>
        /// Required, so a value of 0 is still put on the wire rather than left out.
        /// </summary>
        private uint _fight_back_remain_n;
        [ProtoMember(2, IsRequired = true, Name = @"fight_back_remain_n", DataFormat = DataFormat.TwosComplement)]
        public uint fight_back_remain_n
        {
            get { return _fight_back_remain_n; }
            set { _fight_back_remain_n = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(3, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        /// <summary>
        /// Tags read from the wire that this class does not declare are kept here and written back
        /// out if the object is serialized again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
