/*
 * A treasure entry as a protobuf-net contract holding three required signed ints, uniqueid,
 * treasureid and qt, plus an extension store for fields the class does not know.
 */
namespace NetProto
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="msg_treasure")]
    public class msg_treasure : IExtensible
    {
        private int _uniqueid;
        private int _treasureid;
        private int _qt;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// All three fields are ints in TwosComplement form, so values from 0 to 127 fit in one
        /// byte while any negative value costs ten.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="uniqueid", DataFormat=DataFormat.TwosComplement)]
        public int uniqueid
        {
            get
            {
                return this._uniqueid;
            }
            set
            {
                this._uniqueid = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="treasureid", DataFormat=DataFormat.TwosComplement)]
        public int treasureid
        {
            get
            {
                return this._treasureid;
            }
            set
            {
                this._treasureid = value;
            }
        }

        /// <summary>
        /// The contract sets no range for qt; whatever int is set is written as it stands,
        /// including 0.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="qt", DataFormat=DataFormat.TwosComplement)]
        public int qt
        {
            get
            {
                return this._qt;
            }
            set
            {
                this._qt = value;
            }
        }
    }
}
