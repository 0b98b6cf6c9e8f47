/*
 * Carries a required unsigned result, a repeated list of msg_Ranking entries and a required
 * unsigned self_pos through protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_ranking_single")]
    public class msg_g2c_ranking_single : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private readonly List<msg_Ranking> _rank_array = new List<msg_Ranking>();
        /// <summary>
        /// Entries keep their list order on the wire. The list is getter-only, so decoding appends
        /// to it.
        /// </summary>
        [ProtoMember(2, Name = @"rank_array", DataFormat = DataFormat.Default)]
        public List<msg_Ranking> rank_array
        {
            get { return _rank_array; }
        }

        private uint _self_pos;
        /// <summary>
        /// Tag 3 comes after the list in numbering, but protobuf-net matches fields by tag, so the
        /// reader does not depend on the order of fields on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"self_pos", DataFormat = DataFormat.TwosComplement)]
        public uint self_pos
        {
            get { return _self_pos; }
            set { _self_pos = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
