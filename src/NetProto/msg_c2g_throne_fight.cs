/*
 * Declares a protobuf-net message that carries one required guid as field 1. The field number
 * identifies the value on the wire, not the property name, so renumbering it breaks compatibility
 * with the other side.
 */
using System;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_c2g_throne_fight")]
	public class msg_c2g_throne_fight : IExtensible
	{
		public msg_c2g_throne_fight() {}
		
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
