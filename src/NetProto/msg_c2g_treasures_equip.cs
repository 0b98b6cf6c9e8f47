using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_treasures_equip")]
    public class msg_c2g_treasures_equip : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Read-only and pre-initialized, so it is never null; the deserializer appends into it.
        /// Since it is not packed, each element gets its own tag, and an empty list writes nothing.
        /// </summary>
        private readonly List<int> _uniqueid = new List<int>();
        [ProtoMember(2, Name = @"uniqueid", DataFormat = DataFormat.TwosComplement)]
        public List<int> uniqueid
        {
            get { return _uniqueid; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
