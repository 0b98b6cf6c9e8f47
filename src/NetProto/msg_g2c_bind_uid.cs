/*
 * Reply carrying the guid, a server_timestamps value, an optional uid string and a required status
 * result. The nested status enum lists the outcomes as wire values 0 to 5, with succeed at 0. The
 * constructor sets uid to "" so the string is non-null whether or not tag 3 arrived, and an empty
 * uid is not written. result sits at tag 4 although it is declared after uid.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_bind_uid")]
    public class msg_g2c_bind_uid : IExtensible
    {
        /// <summary>
        /// Running before protobuf-net reads the stream, this guarantees uid is "" rather than null
        /// when the sender left tag 3 out.
        /// </summary>
        public msg_g2c_bind_uid()
        {
            this.uid = string.Empty;
        }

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

        private string _uid;
        /// <summary>
        /// IsRequired false plus a default of "" means protobuf-net writes uid only when it is
        /// non-empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"uid", DataFormat = DataFormat.Default)]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private msg_g2c_bind_uid.status _result;
        /// <summary>
        /// The enum is written as the varint of its ProtoEnum value. A new instance holds 0, which
        /// is succeed, until result is assigned.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_bind_uid.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Each ProtoEnum Value is the number on the wire. Reordering or renumbering members
        /// changes what existing peers decode.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [ProtoEnum(Name = @"is_binded", Value = 2)]
            is_binded = 2,

            [ProtoEnum(Name = @"uid_not_valid", Value = 3)]
            uid_not_valid = 3,

            [ProtoEnum(Name = @"uid_is_have_used", Value = 4)]
            uid_is_have_used = 4,

            [ProtoEnum(Name = @"system_busy_waiting", Value = 5)]
            system_busy_waiting = 5
        }
    }
}
