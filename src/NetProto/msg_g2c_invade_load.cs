/*
 * Carries three unsigned numbers, result, defence_id and open_tm, as required protobuf fields 1 to
 * 3. protobuf-net serializes them in tag order through the attributes, and any unknown tags land
 * in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_invade_load")]
    public class msg_g2c_invade_load : IExtensible
    {
        private uint _result;
        /// <summary>
        /// Because IsRequired is set, a zero result is still written as key 0x08 then 0x00 rather
        /// than skipped, so readers always see field 1 on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

        private uint _defence_id;
        [ProtoMember(2, IsRequired = true, Name = @"defence_id", DataFormat = DataFormat.TwosComplement)]
        public uint defence_id
        {
            get { return _defence_id; }
            set { _defence_id = value; }
        }

        private uint _open_tm;
        [ProtoMember(3, IsRequired = true, Name = @"open_tm", DataFormat = DataFormat.TwosComplement)]
        public uint open_tm
        {
            get { return _open_tm; }
            set { _open_tm = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
