/*
 * Server reply with a uint result, a list of level_ids and a money list, under tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_pveact_refresh")]
    public class msg_g2c_pveact_refresh : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Tag 2 here rather than tag 4 as in msg_g2c_pveact_load_base; entries keep wire order,
        /// and the list is empty when the tag is absent.
        /// </summary>
        private readonly List<uint> _level_ids = new List<uint>();
        [ProtoMember(2, Name = @"level_ids", DataFormat = DataFormat.TwosComplement)]
        public List<uint> level_ids
        {
            get { return _level_ids; }
        }

        /// <summary>
        /// A separate uint list under tag 3, not linked to level_ids by index anywhere in this
        /// code.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [ProtoMember(3, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
