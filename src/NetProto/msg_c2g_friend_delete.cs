/*
 * Protocol buffer contract with two required unsigned 64-bit fields: guid and tar_guid.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_friend_delete")]
    public class msg_c2g_friend_delete : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// The two ids differ only by field number, so swapping the numbers would swap their
        /// meaning on the wire.
        /// </summary>
        private ulong _tar_guid;
        [ProtoMember(2, IsRequired = true, Name = @"tar_guid", DataFormat = DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
