/*
 * A camp hero as a protobuf-net contract: a data id and a skill level, both required uint varints
 * that are written even when zero, plus an extension store that keeps unknown fields for
 * re-serialization.
 */
namespace NetProto
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="msg_CampHero")]
    public class msg_CampHero : IExtensible
    {
        private uint _data_id;
        private uint _skill_lv;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Field numbers 1 and 2 fix the wire layout; reordering the properties changes nothing,
        /// but renumbering them breaks the peer.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="data_id", DataFormat=DataFormat.TwosComplement)]
        public uint data_id
        {
            get
            {
                return this._data_id;
            }
            set
            {
                this._data_id = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="skill_lv", DataFormat=DataFormat.TwosComplement)]
        public uint skill_lv
        {
            get
            {
                return this._skill_lv;
            }
            set
            {
                this._skill_lv = value;
            }
        }
    }
}
