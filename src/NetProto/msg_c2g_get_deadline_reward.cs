/*
 * Describes a request carrying only the required guid under tag 1.
 */
using System;
using ProtoBuf;

namespace NetProto
{
	[Serializable]
	[ProtoContract(Name="msg_c2g_get_deadline_reward")]
	public class msg_c2g_get_deadline_reward : IExtensible
	{

		private ulong _guid;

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
        /// extensionObject is created only when asked for with createIfMissing true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
