/*
 * Client request carrying a guid and an optional cli number. Unlike the other requests, the second
 * field is not required, so a cli of 0 is not sent at all.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_reconnect")]
    public class msg_c2g_reconnect : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Both the initializer and DefaultValue are 0. protobuf-net therefore skips writing cli
        /// when it is 0, and a reader that finds no tag 2 leaves it at 0. This keeps "absent" and
        /// "0" indistinguishable.
        /// </summary>
        private ulong _cli = default(ulong);
        [DefaultValue(default(ulong)), ProtoMember(2, IsRequired = false, Name = @"cli", DataFormat = DataFormat.TwosComplement)]
        public ulong cli
        {
            get { return _cli; }
            set { _cli = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
