/*
 * Defines a protobuf-net message carrying just a required ulong guid at tag 1, with serialization
 * controlled by the attributes alone.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_c2g_items_request_info")]
  public partial class msg_c2g_items_request_info : pb::IExtensible {
    private ulong _guid;
    /// <summary>
    /// Because the member is required, a default instance still serializes to a tag-1 field holding
    /// 0 rather than to an empty payload.
    /// </summary>
    [pb::ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
