/*
 * Reply carrying the guid, a server_timestamps value, a status result and a photo number, all
 * required and written as varints under tags 1 to 4. The nested status enum has three outcomes
 * from 0 to 2. photo uses the same unsigned encoding as in msg_c2g_change_photo.
 */
using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_change_photo")]
    public class msg_g2c_change_photo : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private ulong _server_timestamps;
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        private msg_g2c_change_photo.status _result;
        /// <summary>
        /// A new instance holds result 0, which is success, until it is assigned. The value goes
        /// out as a varint after key byte 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public msg_g2c_change_photo.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _photo;
        /// <summary>
        /// Key 0x20 then an unsigned varint. For example, photo 300 is written as 20 AC 02.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"photo", DataFormat = DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Wire values: success is 0, failed is 1, no_open is 2. A peer must map the same numbers
        /// for the enum to decode to the same member.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [ProtoEnum(Name = @"no_open", Value = 2)]
            no_open = 2
        }
    }

}
