/*
 * Defines a protobuf-net reply with three required varints: a result code, a target guid and a
 * server time value. Each one is written on every serialization.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_friend_deal_req")]
    public class msg_g2c_friend_deal_req : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// tar_guid is an unsigned 64-bit varint, so small ids stay short, while ids near the ulong
        /// maximum use ten bytes. An id of 300 is written as 10 AC 02.
        /// </summary>
        private ulong _tar_guid;
        [ProtoMember(2, IsRequired = true, Name = @"tar_guid", DataFormat = DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }

        /// <summary>
        /// Key 0x18, since this is field 3 with varint wire type 0.
        /// </summary>
        private ulong _server_timestampms;
        [ProtoMember(3, IsRequired = true, Name = @"server_timestampms", DataFormat = DataFormat.TwosComplement)]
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
