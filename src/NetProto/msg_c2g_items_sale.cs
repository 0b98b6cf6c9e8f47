/*
 * Defines a protobuf-net message pairing a required ulong guid with a msg_item at tag 2, which is
 * written as a length-prefixed embedded message.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_c2g_items_sale")]
  public partial class msg_c2g_items_sale : pb::IExtensible {
    private ulong _guid;
    private msg_item _item;
    [pb::ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// DataFormat.Default makes item a nested sub-message. Nothing in this class fills _item, so it
    /// stays at its default until the caller assigns it.
    /// </summary>
    [pb::ProtoMember(2, IsRequired = true, Name=@"item", DataFormat = pb::DataFormat.Default)]
    public msg_item item {
      get { return _item; }
      set { _item = value; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
