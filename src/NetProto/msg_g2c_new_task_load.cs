/*
 * Server reply bundling a uint result, a list of msg_NewTask entries, a done_n count, now_day_num,
 * remain_tm and a box_arr list under tags 1 to 6. The scalar fields are required and always
 * written, while the two lists are repeated and only appear on the wire when they are not empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_new_task_load")]
    public class msg_g2c_new_task_load : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Getter-only; decoded tasks are appended in the order they arrive, so an index into this
        /// list follows wire order.
        /// </summary>
        private readonly List<msg_NewTask> _new_task_arr = new List<msg_NewTask>();
        [ProtoMember(2, Name = @"new_task_arr", DataFormat = DataFormat.Default)]
        public List<msg_NewTask> new_task_arr
        {
            get { return _new_task_arr; }
        }

        private uint _done_n;
        [ProtoMember(3, IsRequired = true, Name = @"done_n", DataFormat = DataFormat.TwosComplement)]
        public uint done_n
        {
            get { return _done_n; }
            set { _done_n = value; }
        }

        /// <summary>
        /// Required, so a zero day number is still sent.
        /// </summary>
        private uint _now_day_num;
        [ProtoMember(4, IsRequired = true, Name = @"now_day_num", DataFormat = DataFormat.TwosComplement)]
        public uint now_day_num
        {
            get { return _now_day_num; }
            set { _now_day_num = value; }
        }

        private uint _remain_tm;
        [ProtoMember(5, IsRequired = true, Name = @"remain_tm", DataFormat = DataFormat.TwosComplement)]
        public uint remain_tm
        {
            get { return _remain_tm; }
            set { _remain_tm = value; }
        }

        /// <summary>
        /// Plain uint entries, one varint each under tag 6, kept apart from new_task_arr; nothing
        /// here pairs the two lists by index.
        /// </summary>
        private readonly List<uint> _box_arr = new List<uint>();
        [ProtoMember(6, Name = @"box_arr", DataFormat = DataFormat.TwosComplement)]
        public List<uint> box_arr
        {
            get { return _box_arr; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
