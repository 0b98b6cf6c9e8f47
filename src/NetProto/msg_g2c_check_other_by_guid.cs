/*
 * Describes a reply about another player: guid, server_timestamps and a result status are
 * required, check_player is an optional nested message, and check_player_build and traptotemInfo
 * are repeated nested messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_g2c_check_other_by_guid")]
	public class msg_g2c_check_other_by_guid : IExtensible
	{
		[ProtoContract(Name="status")]
		public enum status
		{

			[ProtoEnum(Name="succeed", Value=0)]
			succeed,

			[ProtoEnum(Name="failed", Value=1)]
			failed
		}

		private ulong _guid;

		private ulong _server_timestamps;

		private readonly List<msg_PlayerBuildingInfo> _check_player_build = new List<msg_PlayerBuildingInfo>();

		private readonly List<msg_PlayerTrapTotem> _traptotemInfo = new List<msg_PlayerTrapTotem>();

		private msg_g2c_check_other_by_guid.status _result;

		private msg_PlayerInfo _check_player;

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

		/// <summary>
		/// Required, so succeed, value 0, is still written.
		/// </summary>
		[ProtoMember(3, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
		public msg_g2c_check_other_by_guid.status result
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
		/// Starts null and, being optional with a null default, is left out when null, so after
		/// reading a reply without tag 4 it is still null and callers must test it before use.
		/// </summary>
		[DefaultValue(null)]
		[ProtoMember(4, IsRequired=false, Name="check_player", DataFormat=DataFormat.Default)]
		public msg_PlayerInfo check_player
		{
			get
			{
				return this._check_player;
			}
			set
			{
				this._check_player = value;
			}
		}

		/// <summary>
		/// Get-only over a readonly list that starts empty; decoding appends one entry per tag 5
		/// occurrence, and traptotemInfo works the same way under tag 6.
		/// </summary>
		[ProtoMember(5, Name="check_player_build", DataFormat=DataFormat.Default)]
		public List<msg_PlayerBuildingInfo> check_player_build
		{
			get
			{
				return this._check_player_build;
			}
		}

		[ProtoMember(6, Name="traptotemInfo", DataFormat=DataFormat.Default)]
		public List<msg_PlayerTrapTotem> traptotemInfo
		{
			get
			{
				return this._traptotemInfo;
			}
		}
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
