/*
 * Holds one unsigned result code as a protobuf-net message. Field 1 is required, so a zero result
 * is still written, as the two bytes 08 00.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_building_select_hero")]
    public class msg_g2c_building_select_hero : IExtensible
    {
        private uint _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Stores any wire fields this contract does not declare, so they survive being read and
        /// written again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
