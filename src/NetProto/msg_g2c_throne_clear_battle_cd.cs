/*
 * Declares a protobuf-net reply that carries the required guid, server_timestampms and a
 * four-value status result, followed by a repeated money list as field 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_throne_clear_battle_cd")]
	public class msg_g2c_throne_clear_battle_cd : IExtensible
	{
		public msg_g2c_throne_clear_battle_cd() {}
		
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			/// <summary>
			/// not_open (2) and not_enough_money (3) extend the base succeed/failed codes, and the
			/// wire carries only the number.
			/// </summary>
			[ProtoEnum(Name=@"not_open", Value=2)]
			not_open = 2,
			[ProtoEnum(Name=@"not_enough_money", Value=3)]
			not_enough_money = 3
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
		private msg_g2c_throne_clear_battle_cd.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_throne_clear_battle_cd.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// The list has only a getter, so deserializing into an instance that already holds values
		/// appends to them instead of replacing them.
		/// </summary>
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(4, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
		
		private IExtension extensionObject;

		/// <summary>
		/// This explicit IExtensible implementation can be reached only through an IExtensible
		/// reference, and it is where protobuf-net stores unmapped fields.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
