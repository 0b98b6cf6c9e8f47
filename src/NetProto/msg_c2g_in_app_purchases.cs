/*
 * Client request about a purchase, carrying guid, an int type, a mandatory string and an optional
 * signature string. Fields 1 to 3 are required and always written. The constructor sets signature
 * to "", so a message sent without tag 4 deserializes with an empty signature rather than null.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_in_app_purchases")]
    public class msg_c2g_in_app_purchases : IExtensible
    {
        /// <summary>
        /// Setting signature here keeps it non-null after deserialization when the sender omitted
        /// tag 4, because protobuf-net constructs the object first.
        /// </summary>
        public msg_c2g_in_app_purchases()
        {
            this.signature = string.Empty;
        }

        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private int _type;
        /// <summary>
        /// type is a signed int encoded as TwosComplement without zigzag. A negative value such as
        /// -1 is sign-extended to 64 bits and takes ten bytes, while 0 to 127 take one.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _required;
        /// <summary>
        /// The member named required is just an ordinary string under tag 3. Its IsRequired flag
        /// makes protobuf-net write it on every send.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"required", DataFormat = DataFormat.Default)]
        public string required
        {
            get { return _required; }
            set { _required = value; }
        }

        private string _signature;
        /// <summary>
        /// An empty signature equals the DefaultValue, so it is omitted when writing.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"signature", DataFormat = DataFormat.Default)]
        public string signature
        {
            get { return _signature; }
            set { _signature = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
