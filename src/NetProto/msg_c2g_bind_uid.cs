/*
 * Client request holding a guid and a uid string. protobuf-net writes guid as a varint under tag 1
 * and uid as a length-delimited UTF-8 string under tag 2. msg_g2c_bind_uid declares the same two
 * fields and adds a result.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_bind_uid")]
    public class msg_c2g_bind_uid : IExtensible
    {
        private ulong _guid;
        /// <summary>
        /// TwosComplement on a ulong gives a plain varint, so guid 1 goes out as the bytes 08 01.
        /// IsRequired makes protobuf-net write the field even when guid is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private string _uid;
        [ProtoMember(2, IsRequired = true, Name = @"uid", DataFormat = DataFormat.Default)]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
