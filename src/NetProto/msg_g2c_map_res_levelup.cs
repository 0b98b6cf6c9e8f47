/*
 * Server reply with a uint result, a pos, an optional msg_ResPoint, a levelTM value, money and
 * money_bound lists and a user_level, under tags 1 to 7. Unlike most of the neighbouring replies,
 * it has no server_timestamps field, and levelTM is its only ulong.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_map_res_levelup")]
    public class msg_g2c_map_res_levelup : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private msg_ResPoint _res_info = null;
        /// <summary>
        /// Optional sub-message: when tag 3 is missing, res_info stays null, and setting it to null
        /// leaves it out on write, so callers check for null before reading it.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"res_info", DataFormat = DataFormat.Default)]
        public msg_ResPoint res_info
        {
            get { return _res_info; }
            set { _res_info = value; }
        }

        /// <summary>
        /// Required, so 0 is still written; as a ulong varint it can take up to ten bytes.
        /// </summary>
        private ulong _levelTM;
        [ProtoMember(4, IsRequired = true, Name = @"levelTM", DataFormat = DataFormat.TwosComplement)]
        public ulong levelTM
        {
            get { return _levelTM; }
            set { _levelTM = value; }
        }

        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(5, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Named like money but a separate list of signed ints under tag 6.
        /// </summary>
        private readonly List<int> _money_bound = new List<int>();
        [ProtoMember(6, Name = @"money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get { return _money_bound; }
        }

        private uint _user_level;
        [ProtoMember(7, IsRequired = true, Name = @"user_level", DataFormat = DataFormat.TwosComplement)]
        public uint user_level
        {
            get { return _user_level; }
            set { _user_level = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
