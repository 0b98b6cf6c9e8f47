/*
 * Describes a reply with four required fields, guid, server_timestamps, a result status and
 * deadline_status, under tags 1 to 4.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_g2c_deadline_reward_load")]
	public class msg_g2c_deadline_reward_load : IExtensible
	{
		[ProtoContract(Name="status")]
		public enum status
		{

			[ProtoEnum(Name="succeed", Value=0)]
			succeed,
			/// <summary>Name the callers use for succeed.</summary>
			err_no = succeed,

			/// <summary>
			/// err_no is defined as succeed, so the compiler gives the next member 0 + 1 = 1,
			/// matching failed's ProtoEnum Value of 1; comparing result with err_no or with succeed
			/// gives the same answer.
			/// </summary>
			[ProtoEnum(Name="failed", Value=1)]
			failed
		}

		private ulong _guid;

		private ulong _server_timestamps;

		private msg_g2c_deadline_reward_load.status _result;

		private uint _deadline_status;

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

		[ProtoMember(2, IsRequired=true, Name="server_timestamps", DataFormat=DataFormat.TwosComplement)]
		public ulong server_timestamps
		{
			get
			{
				return this._server_timestamps;
			}
			set
			{
				this._server_timestamps = value;
			}
		}

		[ProtoMember(3, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
		public msg_g2c_deadline_reward_load.status result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}

		/// <summary>
		/// A plain uint sent as a varint; nothing here limits its range, and being required it is
		/// written even when 0.
		/// </summary>
		[ProtoMember(4, IsRequired=true, Name="deadline_status", DataFormat=DataFormat.TwosComplement)]
		public uint deadline_status
		{
			get
			{
				return this._deadline_status;
			}
			set
			{
				this._deadline_status = value;
			}
		}
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
