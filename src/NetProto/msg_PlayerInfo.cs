/*
 * Player summary as a protobuf-net contract: guid, name, level, an optional photo and a repeated
 * list of money amounts. The scalar values sit behind get/set properties. The money list is
 * created once with the object and is exposed only for reading, so callers fill it in place.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="msg_PlayerInfo")]
    public class msg_PlayerInfo : IExtensible
    {
        private ulong _guid;
        private string _name;
        private uint _level;
        private uint _photo;
        private IExtension extensionObject;
        private readonly List<uint> _money = new List<uint>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="guid", DataFormat=DataFormat.TwosComplement)]
        public ulong guid
        {
            get
            {
                return this._guid;
            }
            set
            {
                this._guid = value;
            }
        }

        /// <summary>
        /// For a string, DataFormat.Default means a length-prefixed UTF-8 value.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="level", DataFormat=DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        /// <summary>
        /// Optional with a default of 0; a message without field 4 leaves photo at 0.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="photo", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint photo
        {
            get
            {
                return this._photo;
            }
            set
            {
                this._photo = value;
            }
        }

        /// <summary>
        /// Repeated and not packed: each entry is its own tagged varint, and an empty list writes
        /// nothing. Deserializing adds to the existing list instead of replacing it.
        /// </summary>
        [ProtoMember(5, Name="money", DataFormat=DataFormat.TwosComplement)]
        public List<uint> money
        {
            get
            {
                return this._money;
            }
        }
    }
}
