/*
 * Declares a protobuf-net reply that holds a guid, server_timestampms, a status result and a
 * repeated list of msg_user_info entries. The three scalars are required and always written. The
 * list is written one element at a time and adds nothing when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_g2c_friend_maybe")]
	public class msg_g2c_friend_maybe : IExtensible
	{
		public msg_g2c_friend_maybe() {}
		
		/// <summary>
		/// Nested status enum; result is serialized as the integer value, so succeed is sent as 0
		/// and failed as 1.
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
		private msg_g2c_friend_maybe.status _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public msg_g2c_friend_maybe.status result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// The list is readonly and has no setter, so deserialization appends items to this
		/// existing list. Reading into a reused instance therefore adds to the entries already
		/// there.
		/// </summary>
		private readonly List<msg_user_info> _user_info = new List<msg_user_info>();
		[ProtoMember(4, Name=@"user_info", DataFormat = DataFormat.Default)]
		public List<msg_user_info> user_info
		{
			get { return _user_info; }
		}
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
