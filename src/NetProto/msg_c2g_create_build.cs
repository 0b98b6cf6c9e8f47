/*
 * Describes a request to create a building: guid, dataid, a signed position posx and posy, and
 * serialNum, all required and written under tags 1 to 5 in that order.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_c2g_create_build")]
	public class msg_c2g_create_build : IExtensible
	{

		private ulong _guid;

		private uint _dataid;

		private int _posx;

		private int _posy;

		private uint _serialNum;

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

		[ProtoMember(2, IsRequired=true, Name="dataid", DataFormat=DataFormat.TwosComplement)]
		public uint dataid
		{
			get
			{
				return this._dataid;
			}
			set
			{
				this._dataid = value;
			}
		}

		/// <summary>
		/// Signed but TwosComplement rather than ZigZag, so a negative value such as -1 costs ten
		/// varint bytes while 0 to 127 cost one; posy behaves the same.
		/// </summary>
		[ProtoMember(3, IsRequired=true, Name="posx", DataFormat=DataFormat.TwosComplement)]
		public int posx
		{
			get
			{
				return this._posx;
			}
			set
			{
				this._posx = value;
			}
		}

		[ProtoMember(4, IsRequired=true, Name="posy", DataFormat=DataFormat.TwosComplement)]
		public int posy
		{
			get
			{
				return this._posy;
			}
			set
			{
				this._posy = value;
			}
		}

		/// <summary>
		/// msg_g2c_create_build also carries a serialNum, there under tag 6.
		/// </summary>
		[ProtoMember(5, IsRequired=true, Name="serialNum", DataFormat=DataFormat.TwosComplement)]
		public uint serialNum
		{
			get
			{
				return this._serialNum;
			}
			set
			{
				this._serialNum = value;
			}
		}
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
