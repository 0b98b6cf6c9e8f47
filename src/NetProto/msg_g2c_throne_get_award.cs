/*
 * Declares a protobuf-net reply whose status result separates has_award and no_award from plain
 * failure. It is followed by repeated msg_item entries as field 4 and a repeated uint money list
 * as field 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_throne_get_award")]
	public class msg_g2c_throne_get_award : IExtensible
	{
		public msg_g2c_throne_get_award() {}
		
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1,
			/// <summary>
			/// has_award is sent as 2 and no_award as 3; a reader receives only the number, so
			/// existing values must keep their numbers.
			/// </summary>
			[ProtoEnum(Name=@"has_award", Value=2)]
			has_award = 2,
			[ProtoEnum(Name=@"no_award", Value=3)]
			no_award = 3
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
		private msg_g2c_throne_get_award.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_throne_get_award.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Repeated msg_item written as one length-prefixed field 4 per element, and left empty
		/// when the message has no items.
		/// </summary>
		private readonly List<msg_item> _item = new List<msg_item>();
		[ProtoMember(4, Name=@"item", DataFormat = DataFormat.Default)]
		public List<msg_item> item
		{
			get { return _item; }
		}
		/// <summary>
		/// Has only a getter like item, so decoding into a reused object adds to any money values
		/// it already holds.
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
