/*
 * Declares a protobuf-net reply that carries the usual guid, server_timestampms and result, then a
 * block of required uint fields. These are power, mark, honor, last_sort, buy_times, group_type,
 * award_state and battle_cd, followed by a repeated user_data list of msg_throne_user records.
 * Each required scalar is written on every serialization, even when zero, so output from this
 * class always includes them. Only user_data can be missing from the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_throne_load_base")]
	public class msg_g2c_throne_load_base : IExtensible
	{
		public msg_g2c_throne_load_base() {}
		
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			/// <summary>Name the callers use for succeed.</summary>
			r_success = succeed,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			[ProtoEnum(Name=@"no_open", Value=2)]
			no_open = 2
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
		private msg_g2c_throne_load_base.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_throne_load_base.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// power through battle_cd are fields 4 to 11, each a required uint varint. The field
		/// numbers identify them on the wire, so renaming a property is invisible to the peer but
		/// renumbering one is not.
		/// </summary>
		private uint _power;
		[ProtoMember(4, IsRequired = true, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		public uint power
		{
			get { return _power; }
			set { _power = value; }
		}
		private uint _mark;
		[ProtoMember(5, IsRequired = true, Name=@"mark", DataFormat = DataFormat.TwosComplement)]
		public uint mark
		{
			get { return _mark; }
			set { _mark = value; }
		}
		private uint _honor;
		[ProtoMember(6, IsRequired = true, Name=@"honor", DataFormat = DataFormat.TwosComplement)]
		public uint honor
		{
			get { return _honor; }
			set { _honor = value; }
		}
		private uint _last_sort;
		[ProtoMember(7, IsRequired = true, Name=@"last_sort", DataFormat = DataFormat.TwosComplement)]
		public uint last_sort
		{
			get { return _last_sort; }
			set { _last_sort = value; }
		}
		private uint _buy_times;
		[ProtoMember(8, IsRequired = true, Name=@"buy_times", DataFormat = DataFormat.TwosComplement)]
		public uint buy_times
		{
			get { return _buy_times; }
			set { _buy_times = value; }
		}
		private uint _group_type;
		[ProtoMember(9, IsRequired = true, Name=@"group_type", DataFormat = DataFormat.TwosComplement)]
		public uint group_type
		{
			get { return _group_type; }
			set { _group_type = value; }
		}
		/// <summary>
		/// award_state is a raw uint here, and no enum limits which values can arrive.
		/// </summary>
		private uint _award_state;
		[ProtoMember(10, IsRequired = true, Name=@"award_state", DataFormat = DataFormat.TwosComplement)]
		public uint award_state
		{
			get { return _award_state; }
			set { _award_state = value; }
		}
		private uint _battle_cd;
		[ProtoMember(11, IsRequired = true, Name=@"battle_cd", DataFormat = DataFormat.TwosComplement)]
		public uint battle_cd
		{
			get { return _battle_cd; }
			set { _battle_cd = value; }
		}
		/// <summary>
		/// Field 12 is a repeated msg_throne_user. It is read by appending to this readonly list
		/// and is empty when no records were sent.
		/// </summary>
		private readonly List<msg_throne_user> _user_data = new List<msg_throne_user>();
		[ProtoMember(12, Name=@"user_data", DataFormat = DataFormat.Default)]
		public List<msg_throne_user> user_data
		{
			get { return _user_data; }
		}
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
