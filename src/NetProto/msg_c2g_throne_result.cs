/*
 * Declares a protobuf-net message that pairs a required guid in field 1 with a required boolean
 * is_suc in field 2, both encoded as varints.
 */
using System;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_c2g_throne_result")]
	public class msg_c2g_throne_result : IExtensible
	{
		public msg_c2g_throne_result() {}
		
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// Because the field is required, false is still written as field 2 instead of being left
		/// out as a default.
		/// </summary>
		private bool _is_suc;
		[ProtoMember(2, IsRequired = true, Name=@"is_suc", DataFormat = DataFormat.Default)]
		public bool is_suc
		{
			get { return _is_suc; }
			set { _is_suc = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
