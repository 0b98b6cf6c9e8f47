/*
 * Message carrying the guid, a server_timestamps value and a status result, all required varints
 * under tags 1 to 3. The nested status enum has four named values numbered 1 to 4. No member is
 * named for 0, the value result holds until it is assigned.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_net_err_push")]
    public class msg_g2c_net_err_push : IExtensible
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
        private msg_g2c_net_err_push.status _result;
        /// <summary>
        /// Written as key 0x18 then the enum's ProtoEnum value. For example, gm_operate is written
        /// as 18 02.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_net_err_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// Numbering starts at 1: other_login is 1, gm_operate 2, client_err 3 and manay_packet 4.
        /// Keep those numbers when editing, since peers decode by number.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"other_login", Value = 1)]
            other_login = 1,

            [ProtoEnum(Name = @"gm_operate", Value = 2)]
            gm_operate = 2,

            [ProtoEnum(Name = @"client_err", Value = 3)]
            client_err = 3,

            [ProtoEnum(Name = @"manay_packet", Value = 4)]
            manay_packet = 4
        }
    }
}
