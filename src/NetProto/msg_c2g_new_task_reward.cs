/*
 * Protobuf-net message contract carrying a required guid and a required uint data_id at fields 1
 * and 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_new_task_reward")]
    public class msg_c2g_new_task_reward : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _data_id;
        /// <summary>
        /// data_id is stored and serialized without checks; being required, a value of 0 is still
        /// sent, as tag 0x10 then 0x00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"data_id", DataFormat = DataFormat.TwosComplement)]
        public uint data_id
        {
            get { return _data_id; }
            set { _data_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
