/*
 * Declares the largest protobuf-net reply in this set. After the required guid, server_timestampms
 * and result fields, it carries a money list, repeated fight_heroes, an optional fight_captain and
 * fight_treasure entries. Then come an optional userinfo and the buildingInfo and traptotemInfo
 * lists. Optional message fields are null when absent and repeated fields are empty lists, so a
 * reader must check for both before using them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_throne_fight")]
	public class msg_g2c_throne_fight : IExtensible
	{
		public msg_g2c_throne_fight() {}
		
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			/// <summary>Name the callers use for succeed.</summary>
			OK = succeed,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			[ProtoEnum(Name=@"money_unenough", Value=2)]
			money_unenough = 2,
			[ProtoEnum(Name=@"no_open", Value=3)]
			no_open = 3,
			[ProtoEnum(Name=@"in_cd_tm", Value=4)]
			in_cd_tm = 4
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
		private msg_g2c_throne_fight.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_throne_fight.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(4, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
		/// <summary>
		/// Each msg_FightHeroes element is written as a separate length-prefixed field 5 entry, and
		/// the wire order follows the list order.
		/// </summary>
		private readonly List<msg_FightHeroes> _fight_heroes = new List<msg_FightHeroes>();
		[ProtoMember(5, Name=@"fight_heroes", DataFormat = DataFormat.Default)]
		public List<msg_FightHeroes> fight_heroes
		{
			get { return _fight_heroes; }
		}
		
		/// <summary>
		/// Field 6 is optional: with DefaultValue(null) and IsRequired false, a null captain writes
		/// nothing. A message without field 6 leaves this value null.
		/// </summary>
		private msg_Captain _fight_captain = null;
		[ProtoMember(6, IsRequired = false, Name=@"fight_captain", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public msg_Captain fight_captain
		{
			get { return _fight_captain; }
			set { _fight_captain = value; }
		}
		private readonly List<msg_treasure> _fight_treasure = new List<msg_treasure>();
		[ProtoMember(7, Name=@"fight_treasure", DataFormat = DataFormat.Default)]
		public List<msg_treasure> fight_treasure
		{
			get { return _fight_treasure; }
		}
		
		/// <summary>
		/// Uses the same optional pattern as fight_captain, for field 8; a non-null value is
		/// written as a nested message.
		/// </summary>
		private msg_PlayerInfo _userinfo = null;
		[ProtoMember(8, IsRequired = false, Name=@"userinfo", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public msg_PlayerInfo userinfo
		{
			get { return _userinfo; }
			set { _userinfo = value; }
		}
		private readonly List<msg_PlayerBuildingInfo> _buildingInfo = new List<msg_PlayerBuildingInfo>();
		[ProtoMember(9, Name=@"buildingInfo", DataFormat = DataFormat.Default)]
		public List<msg_PlayerBuildingInfo> buildingInfo
		{
			get { return _buildingInfo; }
		}
		/// <summary>
		/// The last data field is number 10, and any new member needs a field number not already
		/// used in this class.
		/// </summary>
		private readonly List<msg_PlayerTrapTotem> _traptotemInfo = new List<msg_PlayerTrapTotem>();
		[ProtoMember(10, Name=@"traptotemInfo", DataFormat = DataFormat.Default)]
		public List<msg_PlayerTrapTotem> traptotemInfo
		{
			get { return _traptotemInfo; }
		}
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
