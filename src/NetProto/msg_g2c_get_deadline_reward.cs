/*
 * Describes a reply carrying required guid, server_timestamps and result, a repeated captain list,
 * an optional add_item and a repeated del_item list of nested messages. captain and del_item are
 * get-only readonly lists that start empty; add_item starts null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_g2c_get_deadline_reward")]
	public class msg_g2c_get_deadline_reward : IExtensible
	{
		/// <summary>
		/// Six statuses numbered 0 to 5 by their ProtoEnum Value; only succeed is 0, the value
		/// result holds on a freshly built object.
		/// </summary>
		[ProtoContract(Name="status")]
		public enum status
		{

			[ProtoEnum(Name="succeed", Value=0)]
			succeed,

			[ProtoEnum(Name="failed", Value=1)]
			failed,

			[ProtoEnum(Name="item_unenough", Value=2)]
			item_unenough,

			[ProtoEnum(Name="has_own", Value=3)]
			has_own,

			[ProtoEnum(Name="has_got", Value=4)]
			has_got,

			[ProtoEnum(Name="not_open", Value=5)]
			not_open
		}

		private ulong _guid;

		private readonly List<msg_Captain> _captain = new List<msg_Captain>();

		private ulong _server_timestamps;

		private readonly List<msg_item> _del_item = new List<msg_item>();

		private msg_g2c_get_deadline_reward.status _result;

		private msg_item _add_item;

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
		public msg_g2c_get_deadline_reward.status result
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

		[ProtoMember(4, Name="captain", DataFormat=DataFormat.Default)]
		public List<msg_Captain> captain
		{
			get
			{
				return this._captain;
			}
		}

		/// <summary>
		/// With a null default and IsRequired false, tag 5 is omitted while null, so a reader sees
		/// null whenever the sender set no item.
		/// </summary>
		[DefaultValue(null)]
		[ProtoMember(5, IsRequired=false, Name="add_item", DataFormat=DataFormat.Default)]
		public msg_item add_item
		{
			get
			{
				return this._add_item;
			}
			set
			{
				this._add_item = value;
			}
		}

		/// <summary>
		/// Entries are appended during decoding, one per tag 6 submessage, in the order received.
		/// </summary>
		[ProtoMember(6, Name="del_item", DataFormat=DataFormat.Default)]
		public List<msg_item> del_item
		{
			get
			{
				return this._del_item;
			}
		}
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
