/*
 * Describes a request carrying two required 64-bit ids, guid under tag 1 and check_guid under tag
 * 2, both sent as varints.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_c2g_check_other_by_guid")]
	public class msg_c2g_check_other_by_guid : IExtensible
	{

		private ulong _guid;

		private ulong _check_guid;

        private IExtension extensionObject;

		[ProtoMember(1, IsRequired=true, Name="guid", DataFormat=DataFormat.TwosComplement)]
		public ulong guid
		{
			get
			{
				return this._guid;
			}
			set
			{
				this._guid = value;
			}
		}

		/// <summary>
		/// As a varint a guid below 128 takes one byte, while one with the top bit set takes the
		/// full ten.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="check_guid", DataFormat=DataFormat.TwosComplement)]
		public ulong check_guid
		{
			get
			{
				return this._check_guid;
			}
			set
			{
				this._check_guid = value;
			}
		}
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
