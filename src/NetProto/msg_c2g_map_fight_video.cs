/*
 * Protobuf-net message contract carrying a required guid and a required uint video_id at fields 1
 * and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_map_fight_video")]
    public class msg_c2g_map_fight_video : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _video_id;
        /// <summary>
        /// video_id is only stored and serialized; 0 is still written because the field is
        /// required, as tag 0x10 then 0x00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"video_id", DataFormat = DataFormat.TwosComplement)]
        public uint video_id
        {
            get { return _video_id; }
            set { _video_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
