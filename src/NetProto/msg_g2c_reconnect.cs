/*
 * Reply carrying the guid, a ret_status result, a cli number and a server_timestamps value. All
 * four are required and written under tags 1 to 4. Unlike msg_c2g_reconnect, where cli is optional
 * and omitted at 0, here cli is always sent, even when 0.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_reconnect")]
    public class msg_g2c_reconnect : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private msg_g2c_reconnect.ret_status _result;
        /// <summary>
        /// A new instance holds 0, which is succeed, until result is assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_reconnect.ret_status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private ulong _cli;
        /// <summary>
        /// Required, so cli 0 is written as 18 00. The request's cli, by contrast, is skipped at 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"cli", DataFormat = DataFormat.TwosComplement)]
        public ulong cli
        {
            get { return _cli; }
            set { _cli = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(4, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [ProtoContract(Name = @"ret_status")]
        public enum ret_status
        {

            /// <summary>
            /// success is declared as equal to succeed, so both names are the same value 0. A
            /// result read as 0 compares equal to either name, and either one written produces the
            /// same varint.
            /// </summary>
            [ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,
            /// <summary>Name the callers use for succeed.</summary>
            success = succeed,

            /// <summary>
            /// full_login is the only other outcome, written as wire value 1.
            /// </summary>
            [ProtoEnum(Name = @"full_login", Value = 1)]
            full_login = 1
        }
    }
}
