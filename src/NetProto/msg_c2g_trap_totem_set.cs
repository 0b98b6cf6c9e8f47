using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_trap_totem_set")]
    public class msg_c2g_trap_totem_set : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private uint _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Unlike posX/posY in msg_c2g_set_pos, these coordinates are unsigned, so negative
        /// positions cannot be expressed. A value computed as -1 in signed code needs an explicit
        /// cast and arrives as 4294967295.
        /// </summary>
        private uint _pos_x;
        [ProtoMember(3, IsRequired = true, Name = @"pos_x", DataFormat = DataFormat.TwosComplement)]
        public uint pos_x
        {
            get { return _pos_x; }
            set { _pos_x = value; }
        }

        private uint _pos_y;
        [ProtoMember(4, IsRequired = true, Name = @"pos_y", DataFormat = DataFormat.TwosComplement)]
        public uint pos_y
        {
            get { return _pos_y; }
            set { _pos_y = value; }
        }

        /// <summary>
        /// Unknown-field storage, created on demand.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
