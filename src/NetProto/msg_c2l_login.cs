using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2l_login")]
    public class msg_c2l_login : IExtensible
    {
        /// <summary>
        /// Each string here defaults to empty and is skipped on the wire while empty, so a decoded
        /// message cannot distinguish an unset field from one sent as empty.
        /// </summary>
        private string _uid = "";
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = DataFormat.Default)]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _version = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"version", DataFormat = DataFormat.Default)]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// wid is the only required field, so it is always written, zero included, while the
        /// strings are dropped when empty.
        /// </summary>
        private uint _wid;
        [ProtoMember(3, IsRequired = true, Name = @"wid", DataFormat = DataFormat.TwosComplement)]
        public uint wid
        {
            get { return _wid; }
            set { _wid = value; }
        }

        private string _serialid = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"serialid", DataFormat = DataFormat.Default)]
        public string serialid
        {
            get { return _serialid; }
            set { _serialid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
