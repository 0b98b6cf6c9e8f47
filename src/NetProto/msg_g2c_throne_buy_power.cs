/*
 * Declares a protobuf-net reply whose status result adds money_unenough to the succeed/failed
 * pair. It also carries a required buy_times count and a repeated money list of uint values. The
 * scalars are always written, while the list may be absent on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_throne_buy_power")]
	public class msg_g2c_throne_buy_power : IExtensible
	{
		public msg_g2c_throne_buy_power() {}
		
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			/// <summary>
			/// Sent as 2 in the result varint.
			/// </summary>
			[ProtoEnum(Name=@"money_unenough", Value=2)]
			money_unenough = 2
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
		private msg_g2c_throne_buy_power.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_throne_buy_power.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// A required uint varint, so a value of 0 is still sent as field 4.
		/// </summary>
		private uint _buy_times;
		[ProtoMember(4, IsRequired = true, Name=@"buy_times", DataFormat = DataFormat.TwosComplement)]
		public uint buy_times
		{
			get { return _buy_times; }
			set { _buy_times = value; }
		}
		/// <summary>
		/// Repeated uint field 5, not packed: each value is written with its own tag, and nothing
		/// is written when the list is empty.
		/// </summary>
		private readonly List<uint> _money = new List<uint>();
		[ProtoMember(5, Name=@"money", DataFormat = DataFormat.TwosComplement)]
		public List<uint> money
		{
			get { return _money; }
		}
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
