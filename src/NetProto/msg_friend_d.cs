using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_friend_d")]
    public class msg_friend_d : IExtensible
    {
        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// name and party_name default to empty and are dropped from the output while empty, so
        /// decoding cannot tell an empty name from an absent one.
        /// </summary>
        private string _name = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private uint _photo_id;
        [ProtoMember(3, IsRequired = true, Name = @"photo_id", DataFormat = DataFormat.TwosComplement)]
        public uint photo_id
        {
            get { return _photo_id; }
            set { _photo_id = value; }
        }

        private uint _user_lv;
        [ProtoMember(4, IsRequired = true, Name = @"user_lv", DataFormat = DataFormat.TwosComplement)]
        public uint user_lv
        {
            get { return _user_lv; }
            set { _user_lv = value; }
        }

        private uint _cup_num;
        [ProtoMember(5, IsRequired = true, Name = @"cup_num", DataFormat = DataFormat.TwosComplement)]
        public uint cup_num
        {
            get { return _cup_num; }
            set { _cup_num = value; }
        }

        /// <summary>
        /// partyid is required like the other numbers, so a value of 0 is still written rather than
        /// omitted. Nothing in this type links it to party_name or party_ph.
        /// </summary>
        private uint _partyid;
        [ProtoMember(6, IsRequired = true, Name = @"partyid", DataFormat = DataFormat.TwosComplement)]
        public uint partyid
        {
            get { return _partyid; }
            set { _partyid = value; }
        }

        private string _party_name = "";
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name = @"party_name", DataFormat = DataFormat.Default)]
        public string party_name
        {
            get { return _party_name; }
            set { _party_name = value; }
        }

        private uint _party_ph;
        [ProtoMember(8, IsRequired = true, Name = @"party_ph", DataFormat = DataFormat.TwosComplement)]
        public uint party_ph
        {
            get { return _party_ph; }
            set { _party_ph = value; }
        }

        /// <summary>
        /// The bools are written as varints, 0 or 1, each behind its own tag; for example, is_send
        /// true at tag 10 becomes bytes 0x50 0x01.
        /// </summary>
        private bool _is_recv;
        [ProtoMember(9, IsRequired = true, Name = @"is_recv", DataFormat = DataFormat.Default)]
        public bool is_recv
        {
            get { return _is_recv; }
            set { _is_recv = value; }
        }

        private bool _is_send;
        [ProtoMember(10, IsRequired = true, Name = @"is_send", DataFormat = DataFormat.Default)]
        public bool is_send
        {
            get { return _is_send; }
            set { _is_send = value; }
        }

        /// <summary>
        /// Holds unrecognized tags so they survive a re-encode.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
