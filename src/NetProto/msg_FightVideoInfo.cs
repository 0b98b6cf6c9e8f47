/*
 * Declares protobuf-net data contracts that exchange game state as Protocol Buffers messages; they
 * hold data only and have no logic beyond serializer hooks. msg_FightVideoInfo gathers lists of
 * fight command messages, all declared outside this file, together with a list of plain integers.
 * msg_LogInfos is the richest record: it combines required scalars, optional scalars with declared
 * defaults, repeated fields, a list of msg_LogHero items and an optional nested msg_LogCaptain.
 * The other classes are small flat records. Every class implements IExtensible, so fields this
 * code does not know are kept and written back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace NetProto
{
	/// <summary>
	/// Has nine repeated members and no required ones, so an empty payload is a valid message in
	/// which every list is empty.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_FightVideoInfo")]
	[global::System.Serializable]
	public class msg_FightVideoInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net creates instances through this parameterless constructor and then fills the
		/// members. The list fields are ready before any member is read because field initializers
		/// run first.
		/// </summary>
		public msg_FightVideoInfo() {}
		/// <summary>
		/// Read-only and created eagerly, so the getter never returns null. protobuf-net appends
		/// decoded elements to this existing list instead of replacing it, so clear it before
		/// deserializing into a reused instance, or the old items stay in front of the new ones.
		/// </summary>
		private readonly global::System.Collections.Generic.List<msg_FightCommondPlaceArmy> _FightArmyArr = new global::System.Collections.Generic.List<msg_FightCommondPlaceArmy>();
		/// <summary>
		/// Tag 1 is the identity on the wire; the Name only labels the field in generated schemas.
		/// With DataFormat.Default each element is written as its own tag followed by a
		/// length-prefixed sub-message, and elements are read back in order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"FightArmyArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommondPlaceArmy> FightArmyArr
		{
			get { return _FightArmyArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandArmyMove> _FightArmyMoveArr = new global::System.Collections.Generic.List<msg_FightCommandArmyMove>();
		[global::ProtoBuf.ProtoMember(2, Name=@"FightArmyMoveArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandArmyMove> FightArmyMoveArr
		{
			get { return _FightArmyMoveArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandUseSkill> _FightUseSkillsArr = new global::System.Collections.Generic.List<msg_FightCommandUseSkill>();
		[global::ProtoBuf.ProtoMember(3, Name=@"FightUseSkillsArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandUseSkill> FightUseSkillsArr
		{
			get { return _FightUseSkillsArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandBuildingDeath> _FightBuildingDeathArr = new global::System.Collections.Generic.List<msg_FightCommandBuildingDeath>();
		[global::ProtoBuf.ProtoMember(4, Name=@"FightBuildingDeathArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandBuildingDeath> FightBuildingDeathArr
		{
			get { return _FightBuildingDeathArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandPawnDeath> _FightPawnDeathArr = new global::System.Collections.Generic.List<msg_FightCommandPawnDeath>();
		[global::ProtoBuf.ProtoMember(5, Name=@"FightPawnDeathArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandPawnDeath> FightPawnDeathArr
		{
			get { return _FightPawnDeathArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandLockBuildingTarget> _FightLockBuildingArr = new global::System.Collections.Generic.List<msg_FightCommandLockBuildingTarget>();
		[global::ProtoBuf.ProtoMember(6, Name=@"FightLockBuildingArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandLockBuildingTarget> FightLockBuildingArr
		{
			get { return _FightLockBuildingArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandLockHeroTarget> _FightLockHeroArr = new global::System.Collections.Generic.List<msg_FightCommandLockHeroTarget>();
		[global::ProtoBuf.ProtoMember(7, Name=@"FightLockHeroArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandLockHeroTarget> FightLockHeroArr
		{
			get { return _FightLockHeroArr; }
		}

		private readonly global::System.Collections.Generic.List<msg_FightCommandLockSoldierTarget> _FightLockSoldier = new global::System.Collections.Generic.List<msg_FightCommandLockSoldierTarget>();
		[global::ProtoBuf.ProtoMember(8, Name=@"FightLockSoldier", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_FightCommandLockSoldierTarget> FightLockSoldier
		{
			get { return _FightLockSoldier; }
		}

		/// <summary>
		/// Same append-on-read rule as the command lists above.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _talentList = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// TwosComplement writes each int as an unpacked plain varint, one tag per element. For
		/// example, 5 costs a tag byte plus one byte. -1 is sign-extended to 64 bits and costs a
		/// tag byte plus ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, Name=@"talentList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> talentList
		{
			get { return _talentList; }
		}
  
		/// <summary>
		/// Created lazily by Extensible.GetExtensionObject and stays null until the serializer
		/// first meets a field number this class does not declare.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation. protobuf-net calls it with createIfMissing true
		/// when it must store an unknown field. When it only needs to read, it passes false, and
		/// this returns the stored object or null. Fields stored here are emitted again on the next
		/// serialization.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Flat record of two required unsigned values; instances are built and read by code outside
	/// this file.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_MapHeroesFightResult")]
	[global::System.Serializable]
	public class msg_MapHeroesFightResult : global::ProtoBuf.IExtensible
	{
		public msg_MapHeroesFightResult() {}


		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it is 0. The uint goes out as a
		/// varint: 100 takes one byte, and 300 takes two because each byte carries 7 bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hero_id { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rest_soldier_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rest_soldier_num { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Pairs two required unsigned values; both are written even when zero.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_RewardRes")]
	[global::System.Serializable]
	public class msg_RewardRes : global::ProtoBuf.IExtensible
	{
		public msg_RewardRes() {}
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"res_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint res_type { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"res_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint res_num { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Five required unsigned values plus a nested enum that scopes its own names.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_LogHero")]
	[global::System.Serializable]
	public class msg_LogHero : global::ProtoBuf.IExtensible
	{
		public msg_LogHero() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hero_id { get; set; }
		/// <summary>
		/// The attribute still applies to hero_state; the blank line between them does not detach
		/// it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hero_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		
		public uint hero_state { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"soldier_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint soldier_lev { get; set; }
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"soldier_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint soldier_num { get; set; }
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"soldier_die", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint soldier_die { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// No member of this class is typed as this enum. hero_state is a plain uint, so decoding
		/// accepts any number there, not only 1 or 2, and comparing against these names needs a
		/// cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name=@"hero_alive", Value=1)]
			hero_alive = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"hero_die", Value=2)]
			hero_die = 2
		}
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two required fields with tags 1 and 3; tag 2 is not declared in this class.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_LogCaptain")]
	[global::System.Serializable]
	public class msg_LogCaptain : global::ProtoBuf.IExtensible
	{
		public msg_LogCaptain() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dataid { get; set; }
		/// <summary>
		/// Peers match fields by number, not by name or position, so this member must stay on tag 3
		/// to stay compatible with serialized data.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint state { get; set; }
		
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Nested here, so it is msg_LogCaptain.status, distinct from the enums of the same name in
		/// msg_LogHero and msg_LogInfos. state stays a uint and is not typed as this enum.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"status")]
		public enum status
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"captain_alive", Value=1)]
			captain_alive = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"captain_die", Value=2)]
			captain_die = 2
		}
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The first four members are required and always written. Tags 5 to 13, 16, 17 and 18 are
	/// optional with declared defaults, and tags 14 and 15 are repeated.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_LogInfos")]
	[global::System.Serializable]
	public class msg_LogInfos : global::ProtoBuf.IExtensible
	{
		public msg_LogInfos() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint log_id { get; set; }
		/// <summary>
		/// Signed int in TwosComplement: a negative pos is sign-extended and always takes ten bytes
		/// on the wire, while small non-negative values take one or two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pos { get; set; }
		/// <summary>
		/// Typed as the nested status enum and required, so main_raided (0) is still written even
		/// though it is the enum default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::NetProto.msg_LogInfos.status result { get; set; }
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"event_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong event_time { get; set; }

		/// <summary>
		/// The optional pattern used from tag 5 onward: the backing field starts at the value named
		/// in DefaultValue, and protobuf-net skips writing the member while it equals that value.
		/// On read, an absent field leaves the 0, so a sent 0 cannot be told apart from a missing
		/// field.
		/// </summary>
		private uint _is_new = default(uint);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_new", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint is_new
		{
			get { return _is_new; }
			set { _is_new = value; } }

		private uint _is_fight_back = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_fight_back", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint is_fight_back
		{
			get { return _is_fight_back; }
			set { _is_fight_back = value; } }

		private uint _is_get_diamond = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_get_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint is_get_diamond
		{
			get { return _is_get_diamond; }
			set { _is_get_diamond = value; } }

		private ulong _enemy_guid = default(ulong);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"enemy_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong enemy_guid
		{
			get { return _enemy_guid; }
			set { _enemy_guid = value; } }

		/// <summary>
		/// Defaults to the empty string, not null, so a fresh instance can be read without a null
		/// check; an empty name is omitted from the output.
		/// </summary>
		private string _enemy_name = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"enemy_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string enemy_name
		{
			get { return _enemy_name; }
			set { _enemy_name = value; } }

		private uint _enemy_lev = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"enemy_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint enemy_lev
		{
			get { return _enemy_lev; }
			set { _enemy_lev = value; } }

		private uint _enemy_ph = default(uint);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"enemy_ph", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint enemy_ph
		{
			get { return _enemy_ph; }
			set { _enemy_ph = value; } }

		private uint _enemy_cups = default(uint);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"enemy_cups", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint enemy_cups
		{
			get { return _enemy_cups; }
			set { _enemy_cups = value; } }

		private uint _enemy_score = default(uint);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"enemy_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint enemy_score
		{
			get { return _enemy_score; }
			set { _enemy_score = value; } }

		/// <summary>
		/// Get-only auto-property with an initializer, so it behaves like the read-only list
		/// fields: never null, and appended to on deserialization. Each uint is written unpacked as
		/// its own varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, Name = "lost_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> lost_money { get; } =
			new global::System.Collections.Generic.List<uint>();

		/// <summary>
		/// Each element is a length-prefixed msg_LogHero whose five required fields are written in
		/// full, zeros included.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, Name = "hero_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_LogHero> hero_arr { get; } =
			new global::System.Collections.Generic.List<msg_LogHero>();

		/// <summary>
		/// Null by default and not written while null. If the field is absent on read, it stays
		/// null, so callers must check it before using captain.dataid or captain.state.
		/// </summary>
		private global::NetProto.msg_LogCaptain _captain = null;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(global::NetProto.msg_LogCaptain))]
		public global::NetProto.msg_LogCaptain captain
		{
			get { return _captain; }
			set { _captain = value; } }

		private uint _video_id = default(uint);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"video_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint video_id
		{
			get { return _video_id; }
			set { _video_id = value; } }

		private uint _compensation_diamond = default(uint);
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"compensation_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint compensation_diamond
		{
			get { return _compensation_diamond; }
			set { _compensation_diamond = value; } }

		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Values 0 to 5. 0 is also default(status), so a new msg_LogInfos reports main_raided in
		/// result until something assigns it.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"status")]
		public enum status
		{
			[global::ProtoBuf.ProtoEnum(Name = @"main_raided", Value = 0)]
			main_raided = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"main_defended", Value = 1)]
			main_defended = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"pvp_refresh", Value = 2)]
			pvp_refresh = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"throne_raided", Value = 3)]
			throne_raided = 3,
			[global::ProtoBuf.ProtoEnum(Name = @"throne_defended", Value = 4)]
			throne_defended = 4,
			[global::ProtoBuf.ProtoEnum(Name = @"pvp_point_defend", Value = 5)]
			pvp_point_defend = 5
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Seven required members, written even when zero; lvup_tm is the only 64-bit one.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_TrapTotem")]
	[global::System.Serializable]
	public class msg_TrapTotem : global::ProtoBuf.IExtensible
	{
		public msg_TrapTotem() {}
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint id { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint data_id { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_set", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint is_set { get; set; }
		/// <summary>
		/// ulong varint: it takes one to ten bytes depending on magnitude, one byte per 7 bits of
		/// value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lvup_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong lvup_tm { get; set; }
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint quality { get; set; }
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint pos_x { get; set; }
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"pos_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint pos_y { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Five required members that mirror the layout of msg_LogCaptain but with all tags from 1 to 5
	/// in use.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_Captain")]
	[global::System.Serializable]
	public class msg_Captain : global::ProtoBuf.IExtensible
	{
		public msg_Captain() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dataid { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skill_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skill_step { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint state { get; set; }
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"recover_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong recover_tm { get; set; }
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint exp { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The three required strings have no initializer, so they are null on a new instance until
	/// assigned or decoded.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_mail")]
	[global::System.Serializable]
	public class msg_mail : global::ProtoBuf.IExtensible
	{
		public msg_mail() {}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mailid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint mailid { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint type { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"send_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong send_tm { get; set; }
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint status { get; set; }
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string title { get; set; }
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string context { get; set; }
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"sender", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sender { get; set; }

		/// <summary>
		/// Created eagerly and never null. Decoded ulong values are appended to it, and each one is
		/// written as an unpacked varint.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ulong> _attachments = new global::System.Collections.Generic.List<ulong>();
		[global::ProtoBuf.ProtoMember(8, Name=@"attachments", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<ulong> attachments
		{
			get { return _attachments; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Eight required members mixing a 64-bit identifier, three strings and unsigned counters; the
	/// strings start null.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_Ranking")]
	[global::System.Serializable]
	public class msg_Ranking : global::ProtoBuf.IExtensible
	{
		public msg_Ranking() {}
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong guid { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string player_name { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level { get; set; }
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint photo_id { get; set; }
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"cups", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint cups { get; set; }
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"family_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint family_icon { get; set; }
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"family_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string family_name { get; set; }
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint pos { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A required uint and a required bool.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_magicr")]
	[global::System.Serializable]
	public class msg_magicr : global::ProtoBuf.IExtensible
	{
		public msg_magicr() {}
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"magic_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint magic_id { get; set; }
		/// <summary>
		/// A bool with DataFormat.Default is written as a one-byte varint, 0 or 1, and being
		/// required it is written even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_buy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_buy { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two required uints, both always written.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"msg_magicb")]
	[global::System.Serializable]
	public class msg_magicb : global::ProtoBuf.IExtensible
	{
		public msg_magicb() {}
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"magic_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint magic_id { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level_id { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
