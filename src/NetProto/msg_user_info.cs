/*
 * A user's public profile as a protobuf-net contract: guid, name, photo id, level, party id, party
 * name, party photo and cupnum. All eight fields are required, so each one is written on every
 * serialization. The two strings are length-prefixed UTF-8 and the other fields are varints.
 */
namespace NetProto
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="msg_user_info")]
    public class msg_user_info : IExtensible
    {
        private ulong _guid;
        private string _name;
        private uint _photo_id;
        private uint _level;
        private uint _partyid;
        private string _partyname;
        private uint _party_photo;
        private uint _cupnum;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// guid is an unsigned 64-bit varint, so a large value takes up to ten bytes.
        /// </summary>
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
        /// DataFormat.Default on a string means a length-prefixed UTF-8 value; partyname below is
        /// encoded the same way.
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

        [ProtoMember(3, IsRequired=true, Name="photo_id", DataFormat=DataFormat.TwosComplement)]
        public uint photo_id
        {
            get
            {
                return this._photo_id;
            }
            set
            {
                this._photo_id = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="level", DataFormat=DataFormat.TwosComplement)]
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
        /// partyid, partyname and party_photo are independent fields; the contract does not link
        /// them, so keeping them consistent is up to the code that fills them.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="partyid", DataFormat=DataFormat.TwosComplement)]
        public uint partyid
        {
            get
            {
                return this._partyid;
            }
            set
            {
                this._partyid = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="partyname", DataFormat=DataFormat.Default)]
        public string partyname
        {
            get
            {
                return this._partyname;
            }
            set
            {
                this._partyname = value;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="party_photo", DataFormat=DataFormat.TwosComplement)]
        public uint party_photo
        {
            get
            {
                return this._party_photo;
            }
            set
            {
                this._party_photo = value;
            }
        }

        /// <summary>
        /// cupnum is field 8; a field added later needs an unused number, and older readers put
        /// such unknown fields into the extension store.
        /// </summary>
        [ProtoMember(8, IsRequired=true, Name="cupnum", DataFormat=DataFormat.TwosComplement)]
        public uint cupnum
        {
            get
            {
                return this._cupnum;
            }
            set
            {
                this._cupnum = value;
            }
        }
    }
}
