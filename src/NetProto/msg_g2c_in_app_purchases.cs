/*
 * Reply carrying the guid, a server_timestamps value and a status result, all required varints
 * under tags 1 to 3. The nested status enum has succeed at 0 and failed at 1. No other purchase
 * data is carried.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_in_app_purchases")]
    public class msg_g2c_in_app_purchases : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private ulong _server_timestamps;
        /// <summary>
        /// Required unsigned varint under tag 2. For example, a value of 300 is written as 10 AC
        /// 02.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        private msg_g2c_in_app_purchases.status _result;
        /// <summary>
        /// A new instance holds 0, which is succeed, so an unassigned result is sent as succeed. It
        /// goes out as 18 00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_in_app_purchases.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Wire values are fixed by the ProtoEnum attributes: succeed is 0 and failed is 1.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }
}
