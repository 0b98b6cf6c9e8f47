/*
 * An inventory item as a protobuf-net contract: a signed item id, a required count and an optional
 * isnew flag, plus an extension store for fields the class does not know.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="msg_item")]
    public class msg_item : IExtensible
    {
        private int _itemid;
        private uint _count;
        private bool _isnew;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// itemid is signed, so a negative id is accepted but takes ten bytes as a TwosComplement
        /// varint.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="itemid", DataFormat=DataFormat.TwosComplement)]
        public int itemid
        {
            get
            {
                return this._itemid;
            }
            set
            {
                this._itemid = value;
            }
        }

        /// <summary>
        /// count is required, so it is written even when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="count", DataFormat=DataFormat.TwosComplement)]
        public uint count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }

        /// <summary>
        /// Optional bool defaulting to false; a message without field 3 reads back as false, and
        /// when present the flag is a one-byte varint.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="isnew", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool isnew
        {
            get
            {
                return this._isnew;
            }
            set
            {
                this._isnew = value;
            }
        }
    }
}
