/*
 * Protobuf-net message contract with required guid, pos, battle_result and cd_tm, an optional
 * nested captain, a repeated list of hero entries and an optional nested video. Nested messages
 * are written as length-delimited sub-messages, and callers fill the list through its getter since
 * it has no setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name = @"msg_c2g_map_fight_result")]
    public class msg_c2g_map_fight_result : IExtensible
    {
        /// <summary>
        /// Nested enum serialized as its numeric value; battle_win is 0, the field default, so a
        /// new instance reports a win until battle_result is set.
        /// </summary>
        [ProtoContract(Name = @"battle_status")]
        public enum battle_status
        {
            [ProtoEnum(Name = @"battle_win")]
            battle_win = 0,
            [ProtoEnum(Name = @"battle_fail")]
            battle_fail = 1
        }

        private ulong _guid;
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private battle_status _battle_result;
        /// <summary>
        /// Required, so the enum is written even when it is battle_win; on the wire it appears as
        /// varint 0 or 1 under tag byte 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"battle_result", DataFormat = DataFormat.TwosComplement)]
        public battle_status battle_result
        {
            get { return _battle_result; }
            set { _battle_result = value; }
        }

        /// <summary>
        /// Null by default; with IsRequired false and DefaultValue(null), a null captain is left
        /// out of the output entirely.
        /// </summary>
        private msg_MapFightCaptainInfo _captain = null;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"captain", DataFormat = DataFormat.Default)]
        public msg_MapFightCaptainInfo captain
        {
            get { return _captain; }
            set { _captain = value; }
        }

        /// <summary>
        /// Never null and getter-only; protobuf-net appends each decoded entry, and each element is
        /// written as its own field 5 record.
        /// </summary>
        private readonly List<msg_MapFightHeroes> _hero = new List<msg_MapFightHeroes>();
        [ProtoMember(5, Name = @"hero", DataFormat = DataFormat.Default)]
        public List<msg_MapFightHeroes> hero
        {
            get { return _hero; }
        }

        /// <summary>
        /// cd_tm is a required uint, so it is written even when 0.
        /// </summary>
        private uint _cd_tm;
        [ProtoMember(6, IsRequired = true, Name = @"cd_tm", DataFormat = DataFormat.TwosComplement)]
        public uint cd_tm
        {
            get { return _cd_tm; }
            set { _cd_tm = value; }
        }

        /// <summary>
        /// Optional like captain: stays null unless set, and a null video is omitted from the
        /// output.
        /// </summary>
        private msg_FightVideoInfo _video = null;
        [DefaultValue(null)]
        [ProtoMember(7, IsRequired = false, Name = @"video", DataFormat = DataFormat.Default)]
        public msg_FightVideoInfo video
        {
            get { return _video; }
            set { _video = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
