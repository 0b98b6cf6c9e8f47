/*
 * Three protobuf-net contracts carry fight data: a hero with its soldier count, a captain's data
 * id with an alive value, and a map hero with state, soldier level, soldier count and dead
 * soldiers. Each class keeps its values in private fields behind plain properties, which the
 * serializer reads and writes by field number. Each class also keeps fields it does not know in an
 * extension object, so extra fields from a newer sender survive a read and re-write. Every member
 * is required, so it is written each time, even when it is zero.
 */
namespace NetProto
{
    using System;
    using ProtoBuf;


    /// <summary>
    /// The field numbers 1 and 2, not the property names, identify the values on the wire, so
    /// renumbering one breaks the exchange with the peer.
    /// </summary>
    [Serializable, ProtoContract(Name="msg_FightHeroes")]
    public class msg_FightHeroes : IExtensible
    {
        private uint _hero_id;
        private uint _soldier_num;
        private IExtension extensionObject;

        /// <summary>
        /// Creates the extension store on first use only when createIfMissing is true; otherwise it
        /// can return null while no unknown fields have been read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement writes the uint as a plain varint, so small ids stay short: 100 fits in
        /// one byte and 300 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="hero_id", DataFormat=DataFormat.TwosComplement)]
        public uint hero_id
        {
            get
            {
                return this._hero_id;
            }
            set
            {
                this._hero_id = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="soldier_num", DataFormat=DataFormat.TwosComplement)]
        public uint soldier_num
        {
            get
            {
                return this._soldier_num;
            }
            set
            {
                this._soldier_num = value;
            }
        }
    }

    /// <summary>
    /// Same two-field layout as msg_FightHeroes under a different contract name; for equal values
    /// the wire bytes of the two match.
    /// </summary>
    [Serializable, ProtoContract(Name="msg_MapFightCaptainInfo")]
    public class msg_MapFightCaptainInfo : IExtensible
    {
        private uint _dataid;
        private uint _alive;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="dataid", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(2, IsRequired=true, Name="alive", DataFormat=DataFormat.TwosComplement)]
        public uint alive
        {
            get
            {
                return this._alive;
            }
            set
            {
                this._alive = value;
            }
        }
    }
    [Serializable, ProtoContract(Name="msg_MapFightHeroes")]
    public class msg_MapFightHeroes : IExtensible
    {
        private uint _hero_id;
        private uint _hero_state;
        private uint _soldier_lev;
        private uint _soldier_num;
        private uint _die_soldier_num;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Nested enum with the values 1 and 2; hero_state is declared uint, so the serializer does
        /// not tie it to these values, and code that compares them needs a cast.
        /// </summary>
        [ProtoContract(Name="status")]
        public enum status
        {
            [ProtoEnum(Name="hero_alive", Value=1)]
            hero_alive = 1,
            [ProtoEnum(Name="hero_die", Value=2)]
            hero_die = 2
        }

        [ProtoMember(1, IsRequired=true, Name="hero_id", DataFormat=DataFormat.TwosComplement)]
        public uint hero_id
        {
            get
            {
                return this._hero_id;
            }
            set
            {
                this._hero_id = value;
            }
        }

        /// <summary>
        /// A hero_state of 0 matches neither status member, yet it is still written and read back
        /// unchanged.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="hero_state", DataFormat=DataFormat.TwosComplement)]
        public uint hero_state
        {
            get
            {
                return this._hero_state;
            }
            set
            {
                this._hero_state = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="soldier_lev", DataFormat=DataFormat.TwosComplement)]
        public uint soldier_lev
        {
            get
            {
                return this._soldier_lev;
            }
            set
            {
                this._soldier_lev = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="soldier_num", DataFormat=DataFormat.TwosComplement)]
        public uint soldier_num
        {
            get
            {
                return this._soldier_num;
            }
            set
            {
                this._soldier_num = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="die_soldier_num", DataFormat=DataFormat.TwosComplement)]
        public uint die_soldier_num
        {
            get
            {
                return this._die_soldier_num;
            }
            set
            {
                this._die_soldier_num = value;
            }
        }
    }
}
