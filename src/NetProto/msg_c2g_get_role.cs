/*
 * Client request holding a guid and an optional ip string. The constructor gives ip a non-null
 * starting value, so a message without tag 2 still reads back with a usable string.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_get_role")]
    public class msg_c2g_get_role : IExtensible
    {
        /// <summary>
        /// protobuf-net runs this constructor before reading and overwrites only the fields present
        /// on the wire, so ip stays "" when tag 2 is absent.
        /// </summary>
        public msg_c2g_get_role()
        {
            this.ip = string.Empty;
        }

        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private string _ip;
        /// <summary>
        /// Because IsRequired is false and the default is "", an empty ip is left off the wire
        /// entirely.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"ip", DataFormat = DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

}
