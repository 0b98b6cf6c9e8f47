/*
 * Protobuf-net message contract pairing a required guid with a required uint rand_id at fields 1
 * and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_login_check")]
    public class msg_c2g_login_check : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// rand_id is only stored and serialized here; nothing in this class produces or checks its
        /// value, and 0 is still written because the field is required.
        /// </summary>
        private uint _rand_id;
        [ProtoMember(2, IsRequired = true, Name = @"rand_id", DataFormat = DataFormat.TwosComplement)]
        public uint rand_id
        {
            get { return _rand_id; }
            set { _rand_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
