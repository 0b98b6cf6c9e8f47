/*
 * Defines a protobuf-net reply that sends a total count, a repeated list of fightingids and a
 * repeated list of msg_Heros records. Only total is required. Neither list is tied to total by the
 * contract, so their lengths can differ from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_get_all_heros")]
    public class msg_g2c_get_all_heros : IExtensible
    {
        /// <summary>
        /// Required, so it is written even when it is 0, as 08 00.
        /// </summary>
        private uint _total;
        [ProtoMember(1, IsRequired = true, Name = @"total", DataFormat = DataFormat.TwosComplement)]
        public uint total
        {
            get { return _total; }
            set { _total = value; }
        }

        /// <summary>
        /// Repeated unsigned values, one key per element, with no packing. Duplicates and order are
        /// kept as sent.
        /// </summary>
        private readonly List<uint> _fightingids = new List<uint>();
        [ProtoMember(2, Name = @"fightingids", DataFormat = DataFormat.TwosComplement)]
        public List<uint> fightingids
        {
            get { return _fightingids; }
        }

        /// <summary>
        /// Each msg_Heros is written as a nested, length-prefixed message under key 0x1A.
        /// </summary>
        private readonly List<msg_Heros> _herosArray = new List<msg_Heros>();
        [ProtoMember(3, Name = @"herosArray", DataFormat = DataFormat.Default)]
        public List<msg_Heros> herosArray
        {
            get { return _herosArray; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
