/*
 * Declares a protobuf-net message with one required guid in field 1 and an extension store,
 * extensionObject. That store keeps any extra wire fields, so serializing the object again does
 * not drop them.
 */
using System;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_c2g_throne_load_base")]
	public class msg_c2g_throne_load_base : IExtensible
	{
		public msg_c2g_throne_load_base() {}
		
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
