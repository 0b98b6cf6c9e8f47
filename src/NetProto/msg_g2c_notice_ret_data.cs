/*
 * Declares a protobuf-net reply with required guid, server_timestampms and result fields, followed
 * by a repeated notice list of msg_notice messages. Each element is a separate length-prefixed
 * field 4 entry, and an empty list adds no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_notice_ret_data")]
	public class msg_g2c_notice_ret_data : IExtensible
	{
		public msg_g2c_notice_ret_data() {}
		
		/// <summary>
		/// result carries these values as varint integers: 0 for succeed and 1 for failed.
		/// </summary>
		[ProtoContract(Name=@"status")]
		public enum status
		{
			
			[ProtoEnum(Name=@"succeed", Value=0)]
			succeed = 0,
			[ProtoEnum(Name=@"failed", Value=1)]
			failed = 1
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
		private msg_g2c_notice_ret_data.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_notice_ret_data.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// The list has only a getter: callers fill it with Add, and protobuf-net adds decoded
		/// notices to this same instance.
		/// </summary>
		private readonly List<msg_notice> _notice = new List<msg_notice>();
		[ProtoMember(4, Name=@"notice", DataFormat = DataFormat.Default)]
		public List<msg_notice> notice
		{
			get { return _notice; }
		}
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
