/*
 * One hero as a protobuf-net contract with seven required fields: id, data id, position, state,
 * soldier count, skill level and seq. Each field is a varint written on every serialization, even
 * at zero, and fields the class does not know go to the extension store.
 */
namespace NetProto
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="msg_Heros")]
    public class msg_Heros : IExtensible
    {
        private uint _id;
        private uint _dataid;
        private long _pos;
        private int _state;
        private uint _soldiercount;
        private uint _skilllv;
        private uint _seq;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public uint id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="dataid", DataFormat=DataFormat.TwosComplement)]
        public uint dataid
        {
            get
            {
                return this._dataid;
            }
            set
            {
                this._dataid = value;
            }
        }

        /// <summary>
        /// pos is a signed 64-bit varint; a negative position is written as ten bytes, because
        /// TwosComplement applies no zigzag step.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="pos", DataFormat=DataFormat.TwosComplement)]
        public long pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }

        /// <summary>
        /// state is a plain int with no enum attached, so any value, including a negative one,
        /// round-trips unchanged.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public int state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        /// <summary>
        /// soldiercount and skilllv are uints, so they cannot hold a negative value, and 0 encodes
        /// as a single byte.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="soldiercount", DataFormat=DataFormat.TwosComplement)]
        public uint soldiercount
        {
            get
            {
                return this._soldiercount;
            }
            set
            {
                this._soldiercount = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="skilllv", DataFormat=DataFormat.TwosComplement)]
        public uint skilllv
        {
            get
            {
                return this._skilllv;
            }
            set
            {
                this._skilllv = value;
            }
        }

        /// <summary>
        /// seq is field 7; the contract gives it no meaning beyond being a required uint carried
        /// with the hero.
        /// </summary>
        [ProtoMember(7, IsRequired=true, Name="seq", DataFormat=DataFormat.TwosComplement)]
        public uint seq
        {
            get
            {
                return this._seq;
            }
            set
            {
                this._seq = value;
            }
        }
    }
}
