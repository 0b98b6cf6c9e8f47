/*
 * Protobuf-net contract that carries two repeated fields: a list of signed ids and a list of
 * msg_treasure messages. Both lists are read-only and are filled by appending, and each stays
 * empty when its tag is absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_g2c_treasures_sync_info")]
    public class msg_g2c_treasures_sync_info : IExtensible
    {
        private readonly List<int> _equipids = new List<int>();
        [ProtoMember(1, Name = @"equipids", DataFormat = DataFormat.TwosComplement)]
        public List<int> equipids
        {
            get { return _equipids; }
        }

        private readonly List<msg_treasure> _treasures = new List<msg_treasure>();
        /// <summary>
        /// DataFormat.Default on a message type writes each msg_treasure as its own
        /// length-delimited embedded message.
        /// </summary>
        [ProtoMember(2, Name = @"treasures", DataFormat = DataFormat.Default)]
        public List<msg_treasure> treasures
        {
            get { return _treasures; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
