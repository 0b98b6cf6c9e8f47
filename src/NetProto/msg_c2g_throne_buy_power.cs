/*
 * Declares a protobuf-net message that holds only a required guid in field 1. The guid is written
 * as an unsigned varint even when it is zero, and unmapped wire fields are kept in
 * extensionObject.
 */
using System;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_c2g_throne_buy_power")]
	public class msg_c2g_throne_buy_power : IExtensible
	{
		public msg_c2g_throne_buy_power() {}
		
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
