/*
 * Declares a protobuf-net reply with a status result, required battle_cd and add_score uints, and
 * four repeated fields: user_data records, a money list, reward_res entries and reward_item
 * entries. The scalars are always written. Each list adds one tagged entry per element and nothing
 * when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_throne_result")]
	public class msg_g2c_throne_result : IExtensible
	{
		public msg_g2c_throne_result() {}
		
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			/// <summary>Name the callers use for succeed.</summary>
			OK = succeed,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			[ProtoEnum(Name=@"no_fight", Value=2)]
			no_fight = 2
		}
		
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private ulong _server_timestampms;
		[ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = DataFormat.TwosComplement)]
		public ulong server_timestampms
		{
			get { return _server_timestampms; }
			set { _server_timestampms = value; }
		}
		private msg_g2c_throne_result.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_throne_result.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// A required uint varint in field 4, written even when its value is 0.
		/// </summary>
		private uint _battle_cd;
		[ProtoMember(4, IsRequired = true, Name=@"battle_cd", DataFormat = DataFormat.TwosComplement)]
		public uint battle_cd
		{
			get { return _battle_cd; }
			set { _battle_cd = value; }
		}
		/// <summary>
		/// add_score is unsigned, so this field cannot hold a value below zero.
		/// </summary>
		private uint _add_score;
		[ProtoMember(5, IsRequired = true, Name=@"add_score", DataFormat = DataFormat.TwosComplement)]
		public uint add_score
		{
			get { return _add_score; }
			set { _add_score = value; }
		}
		/// <summary>
		/// Uses the same msg_throne_user element type as the user_data list in
		/// msg_g2c_throne_load_base.
		/// </summary>
		private readonly List<msg_throne_user> _user_data = new List<msg_throne_user>();
		[ProtoMember(6, Name=@"user_data", DataFormat = DataFormat.Default)]
		public List<msg_throne_user> user_data
		{
			get { return _user_data; }
		}
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(7, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
		private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
		[ProtoMember(8, Name=@"reward_res", DataFormat = DataFormat.Default)]
		public List<msg_RewardRes> reward_res
		{
			get { return _reward_res; }
		}
		/// <summary>
		/// reward_item uses msg_item, the element type of msg_g2c_throne_get_award.item. Like every
		/// list here, it has only a getter and is filled by appending.
		/// </summary>
		private readonly List<msg_item> _reward_item = new List<msg_item>();
		[ProtoMember(9, Name=@"reward_item", DataFormat = DataFormat.Default)]
		public List<msg_item> reward_item
		{
			get { return _reward_item; }
		}
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
