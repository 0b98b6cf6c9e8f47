/*
 * Carries a required unsigned result and three repeated fields for protobuf-net: nested
 * msg_NewTask entries and two lists of unsigned numbers. All the list properties are getter-only,
 * so decoding appends to the lists this instance already owns. Callers fill them with Add, not
 * with assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_quest_load")]
    public class msg_g2c_quest_load : IExtensible
    {
        private uint _result;
        /// <summary>
        /// Required, so a result of 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private readonly List<msg_NewTask> _quest_arr = new List<msg_NewTask>();
        /// <summary>
        /// Each msg_NewTask is a length-prefixed nested message, and the list keeps the order in
        /// which entries appear on the wire.
        /// </summary>
        [ProtoMember(2, Name = @"quest_arr", DataFormat = DataFormat.Default)]
        public List<msg_NewTask> quest_arr
        {
            get { return _quest_arr; }
        }

        private readonly List<uint> _act_box_arr = new List<uint>();
        /// <summary>
        /// IsPacked is not set, so each unsigned value is written as its own tagged varint entry.
        /// An empty list adds no bytes.
        /// </summary>
        [ProtoMember(3, Name = @"act_box_arr", DataFormat = DataFormat.TwosComplement)]
        public List<uint> act_box_arr
        {
            get { return _act_box_arr; }
        }

        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
