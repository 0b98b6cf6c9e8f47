using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2l_notice")]
    public class msg_c2l_notice : IExtensible
    {
        /// <summary>
        /// No unit or epoch is enforced here; the raw ulong is sent as a varint of up to ten bytes.
        /// </summary>
        private ulong _time_stamp;
        [ProtoMember(1, IsRequired = true, Name = @"time_stamp", DataFormat = DataFormat.TwosComplement)]
        public ulong time_stamp
        {
            get { return _time_stamp; }
            set { _time_stamp = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
