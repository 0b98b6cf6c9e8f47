/*
 * Defines a protobuf-net reply that returns a result code, two lists of msg_friend_d records, a
 * count named recv_times and a server time value. The three scalars are required and always
 * written. The two lists are independent repeated fields of the same element type, kept apart only
 * by their field numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_friend_load_info")]
    public class msg_g2c_friend_load_info : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Field 2, key 0x12. Each msg_friend_d is a length-prefixed nested message, and list order
        /// follows wire order.
        /// </summary>
        private readonly List<msg_friend_d> _list = new List<msg_friend_d>();
        [ProtoMember(2, Name = @"list", DataFormat = DataFormat.Default)]
        public List<msg_friend_d> list
        {
            get { return _list; }
        }

        /// <summary>
        /// Uses field 3 with key 0x1A. It has the same element type as list, so swapping the two
        /// field numbers would quietly mix up the contents.
        /// </summary>
        private readonly List<msg_friend_d> _req = new List<msg_friend_d>();
        [ProtoMember(3, Name = @"req", DataFormat = DataFormat.Default)]
        public List<msg_friend_d> req
        {
            get { return _req; }
        }

        /// <summary>
        /// Required varint under key 0x20, written even when the count is 0.
        /// </summary>
        private uint _recv_times;
        [ProtoMember(4, IsRequired = true, Name = @"recv_times", DataFormat = DataFormat.TwosComplement)]
        public uint recv_times
        {
            get { return _recv_times; }
            set { _recv_times = value; }
        }

        private ulong _server_timestampms;
        [ProtoMember(5, IsRequired = true, Name = @"server_timestampms", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
