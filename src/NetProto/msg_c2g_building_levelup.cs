/*
 * Describes the client's request to level up a building as a protobuf-net contract. Tags 1 to 3
 * (guid, buildId, is_immediately) are required and always written, while tag 4, level_timestamp,
 * is optional; the accessors only read or write their backing fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_c2g_building_levelup")]
	public class msg_c2g_building_levelup : IExtensible
	{
		/// <summary>
		/// Encoded numbers come from each ProtoEnum Value, so reordering these members still leaves
		/// normal at 0 and immediately at 1 on the wire.
		/// </summary>
		[ProtoContract(Name="opt")]
		public enum opt
		{

			[ProtoEnum(Name="normal", Value=0)]
			normal,

			[ProtoEnum(Name="immediately", Value=1)]
			immediately
		}

		private ulong _guid;

		private uint _buildId;

		private uint _is_immediately;

		private uint _level_timestamp;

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

		[ProtoMember(2, IsRequired=true, Name="buildId", DataFormat=DataFormat.TwosComplement)]
		public uint buildId
		{
			get
			{
				return this._buildId;
			}
			set
			{
				this._buildId = value;
			}
		}

		[ProtoMember(3, IsRequired=true, Name="is_immediately", DataFormat=DataFormat.TwosComplement)]
		public uint is_immediately
		{
			get
			{
				return this._is_immediately;
			}
			set
			{
				this._is_immediately = value;
			}
		}

		/// <summary>
		/// While this stays 0 it equals the declared default, so protobuf-net omits tag 4 and a
		/// reader gets 0 back, the same as an explicit 0.
		/// </summary>
		[DefaultValue(0L)]
		[ProtoMember(4, IsRequired=false, Name="level_timestamp", DataFormat=DataFormat.TwosComplement)]
		public uint level_timestamp
		{
			get
			{
				return this._level_timestamp;
			}
			set
			{
				this._level_timestamp = value;
			}
		}
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
