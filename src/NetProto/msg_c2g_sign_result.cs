using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_sign_result")]
    public class msg_c2g_sign_result : IExtensible
    {
        private ulong _charguid;
        [ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        /// <summary>
        /// Unknown-field storage, created on demand.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
