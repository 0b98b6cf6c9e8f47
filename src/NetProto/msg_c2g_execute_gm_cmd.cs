/*
 * Declares a protobuf-net message with two required fields: guid as field 1 (an unsigned varint)
 * and cmd as field 2 (a length-prefixed string). Both fields are written on every serialization,
 * and wire fields this class does not map are kept in extensionObject.
 */
using System;
using ProtoBuf;

// Generate by protogenexe.exe,Don't Edit !
namespace NetProto
{
	[Serializable, ProtoContract(Name=@"msg_c2g_execute_gm_cmd")]
	public class msg_c2g_execute_gm_cmd : IExtensible
	{
		public msg_c2g_execute_gm_cmd() {}
		
		private ulong _guid;
		[ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private string _cmd;
		[ProtoMember(2, IsRequired = true, Name=@"cmd", DataFormat = DataFormat.Default)]
		public string cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
