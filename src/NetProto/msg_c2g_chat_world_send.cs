/*
 * Protocol buffer contract for sending a world chat line: guid, photo, level, name and text. The
 * field numbers differ from chat_msg: name is 4 and msg is 5 here.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_chat_world_send")]
    public class msg_c2g_chat_world_send : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Unlike chat_msg, photo and lv are signed ints. Under TwosComplement a negative value is
        /// written as a ten-byte varint.
        /// </summary>
        private int _photo;
        [ProtoMember(2, IsRequired = true, Name = @"photo", DataFormat = DataFormat.TwosComplement)]
        public int photo
        {
            get { return _photo; }
            set { _photo = value; }
        }

        private int _lv;
        [ProtoMember(3, IsRequired = true, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        /// <summary>
        /// Starts at the same empty string as its DefaultValue, so an unset name is left off the
        /// wire.
        /// </summary>
        private string _name = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _msg = "";
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"msg", DataFormat = DataFormat.Default)]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
