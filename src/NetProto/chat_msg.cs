/*
 * Protocol buffer contract for one chat message: sender guid, name, photo, level, text and send
 * time. Fields 1, 3, 4 and 6 are required unsigned numbers written as plain varints. The name and
 * msg fields are optional strings whose default is empty.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"chat_msg")]
    public class chat_msg : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Starts at the same empty string as its DefaultValue, so an unset name equals the default
        /// and is left off the wire.
        /// </summary>
        private string _name = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private uint _photo;
        [ProtoMember(3, IsRequired = true, Name = @"photo", DataFormat = DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }

        private uint _lv;
        [ProtoMember(4, IsRequired = true, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
        public uint lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private string _msg = "";
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"msg", DataFormat = DataFormat.Default)]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        private ulong _send_tm;
        [ProtoMember(6, IsRequired = true, Name = @"send_tm", DataFormat = DataFormat.TwosComplement)]
        public ulong send_tm
        {
            get { return _send_tm; }
            set { _send_tm = value; }
        }

        /// <summary>
        /// Holds fields received that this contract does not declare. Extensible.GetExtensionObject
        /// creates it only when asked to.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
