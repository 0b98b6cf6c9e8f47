/*
 * Carries guid, log_id, a battle_result from the nested battle_status enum and a cd_tm count as
 * required scalars, plus a repeated hero list and two optional sub-messages, captain and video.
 * The required fields are always written. The list is written only when it has entries, and each
 * sub-message only when it is non-null.
 */
using System;
using System.Collections.Generic;
namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_log_fight_back_result")]
    public class msg_c2g_map_log_fight_back_result : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid { get { return _guid; } set { _guid = value; } }
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint log_id { get { return _log_id; } set { _log_id = value; } }
        private uint _log_id;
        /// <summary>
        /// The enum travels as its integer, 0 for battle_success and 1 for battle_fail. A fresh
        /// instance holds 0 and so reads as battle_success until set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_c2g_map_log_fight_back_result.battle_status battle_result { get { return _battle_result; } set { _battle_result = value; } }
        private msg_c2g_map_log_fight_back_result.battle_status _battle_result;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cd_tm { get { return _cd_tm; } set { _cd_tm = value; } }
        private uint _cd_tm;
        /// <summary>
        /// Default format writes each msg_MapFightHeroes entry as its own length-prefixed tag-5
        /// record. The list is never null, and an empty list adds nothing to the message.
        /// </summary>
        private readonly List<msg_MapFightHeroes> _hero = new List<msg_MapFightHeroes>();
        [global::ProtoBuf.ProtoMember(5, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_MapFightHeroes> hero { get { return _hero; } }
        /// <summary>
        /// With IsRequired false and DefaultValue null, a null captain writes nothing. A message
        /// without tag 6 reads back with captain still null, so readers must check it before use.
        /// </summary>
        private msg_MapFightCaptainInfo _captain;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_MapFightCaptainInfo captain { get { return _captain; } set { _captain = value; } }
        /// <summary>
        /// video follows the same null rule under tag 7.
        /// </summary>
        private msg_FightVideoInfo _video;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"video", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_FightVideoInfo video { get { return _video; } set { _video = value; } }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
        public enum battle_status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
            battle_success = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
            battle_fail = 1
        }
    }
}
