/*
 * Protobuf-net contract for one user entry: a ulong guid, an optional name and five required uints
 * (lv, photo, score, cup, scoretm) under tags 1 to 7. Only name may be missing on the wire, and
 * every other member is always written.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_throne_user")]
    public class msg_throne_user : IExtensible
    {
        private ulong _guid;
        /// <summary>
        /// A ulong varint, so ids of 2^63 and above need the full ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private string _name = "";
        /// <summary>
        /// Optional with a DefaultValue, so a value equal to it is not written and a message
        /// without tag 2 keeps the initial value.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private uint _lv;
        [ProtoMember(3, IsRequired = true, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
        public uint lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private uint _photo;
        [ProtoMember(4, IsRequired = true, Name = @"photo", DataFormat = DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }

        /// <summary>
        /// score, cup and scoretm are separate required uints; nothing in this class links them or
        /// orders users by them.
        /// </summary>
        private uint _score;
        [ProtoMember(5, IsRequired = true, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public uint score
        {
            get { return _score; }
            set { _score = value; }
        }

        private uint _cup;
        [ProtoMember(6, IsRequired = true, Name = @"cup", DataFormat = DataFormat.TwosComplement)]
        public uint cup
        {
            get { return _cup; }
            set { _cup = value; }
        }

        private uint _scoretm;
        [ProtoMember(7, IsRequired = true, Name = @"scoretm", DataFormat = DataFormat.TwosComplement)]
        public uint scoretm
        {
            get { return _scoretm; }
            set { _scoretm = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
