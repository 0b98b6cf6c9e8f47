/*
 * Protocol buffer contract for a task: its data id, its state, and its current and total steps, as
 * four required unsigned fields numbered 1 to 4. Nothing in the contract ties curr_step to
 * total_step, so any pair of uint values serializes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_NewTask")]
    public class msg_NewTask : IExtensible
    {
        /// <summary>
        /// A uint with TwosComplement is written as a plain varint, so small values take few bytes.
        /// </summary>
        private uint _data_id;
        [ProtoMember(1, IsRequired = true, Name = @"data_id", DataFormat = DataFormat.TwosComplement)]
        public uint data_id
        {
            get { return _data_id; }
            set { _data_id = value; }
        }

        private uint _state;
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }

        private uint _curr_step;
        [ProtoMember(3, IsRequired = true, Name = @"curr_step", DataFormat = DataFormat.TwosComplement)]
        public uint curr_step
        {
            get { return _curr_step; }
            set { _curr_step = value; }
        }

        private uint _total_step;
        [ProtoMember(4, IsRequired = true, Name = @"total_step", DataFormat = DataFormat.TwosComplement)]
        public uint total_step
        {
            get { return _total_step; }
            set { _total_step = value; }
        }

        /// <summary>
        /// Holds fields received that this contract does not declare.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
