/*
 * Protobuf-net message contract that pairs one required guid with a repeated list of target ulong
 * ids, both written as plain varints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_friend_send_power")]
    public class msg_c2g_friend_send_power : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Created once and exposed without a setter, so the list is never null; protobuf-net
        /// appends decoded items to it, each item is written under its own field 2 tag, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly List<ulong> _tar_guid = new List<ulong>();
        [ProtoMember(2, Name = @"tar_guid", DataFormat = DataFormat.TwosComplement)]
        public List<ulong> tar_guid
        {
            get { return _tar_guid; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
