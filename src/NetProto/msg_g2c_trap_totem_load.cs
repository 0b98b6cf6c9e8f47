/*
 * Carries only a repeated list of msg_TrapTotem for protobuf-net, plus extension storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_trap_totem_load")]
    public class msg_g2c_trap_totem_load : IExtensible
    {
        private readonly List<msg_TrapTotem> _trap_totem_arr = new List<msg_TrapTotem>();
        /// <summary>
        /// With no required field, an empty list serializes to zero bytes, and decoding zero bytes
        /// yields an empty list.
        /// </summary>
        [ProtoMember(1, Name = @"trap_totem_arr", DataFormat = DataFormat.Default)]
        public List<msg_TrapTotem> trap_totem_arr
        {
            get { return _trap_totem_arr; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
