using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_set_pos")]
    public class msg_c2g_set_pos : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// buildId is written even when zero because IsRequired is set.
        /// </summary>
        private uint _buildId;
        [ProtoMember(2, IsRequired = true, Name = @"buildId", DataFormat = DataFormat.TwosComplement)]
        public uint buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }

        /// <summary>
        /// Signed coordinates use two's-complement varints. A negative value such as -1 is
        /// sign-extended and costs ten bytes on the wire, while small non-negative values take one
        /// or two.
        /// </summary>
        private int _posX;
        [ProtoMember(3, IsRequired = true, Name = @"posX", DataFormat = DataFormat.TwosComplement)]
        public int posX
        {
            get { return _posX; }
            set { _posX = value; }
        }

        private int _posY;
        [ProtoMember(4, IsRequired = true, Name = @"posY", DataFormat = DataFormat.TwosComplement)]
        public int posY
        {
            get { return _posY; }
            set { _posY = value; }
        }

        /// <summary>
        /// Keeps any unrecognized tags so they round-trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
