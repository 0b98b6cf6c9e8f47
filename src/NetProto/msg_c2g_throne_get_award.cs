/*
 * Declares a protobuf-net message that contains only a required guid in field 1. It is encoded as
 * a two's-complement varint, which for a ulong is the plain unsigned varint, and it is written
 * even when zero.
 */
using System;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_c2g_throne_get_award")]
	public class msg_c2g_throne_get_award : IExtensible
	{
		public msg_c2g_throne_get_award() {}
		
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
