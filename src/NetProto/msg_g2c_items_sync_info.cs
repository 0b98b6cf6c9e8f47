/*
 * Defines a protobuf-net message with required guid and server_timestampms, a repeated msg_item
 * list at tag 3, and a required two-value status result at tag 4.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_items_sync_info")]
  public partial class msg_g2c_items_sync_info : pb::IExtensible {
    private ulong _guid;
    /// <summary>
    /// Named server_timestampms rather than server_timestamps. The binary encoding uses only tag 2,
    /// so the spelling affects code and name-based tooling, not the bytes.
    /// </summary>
    private ulong _server_timestampms;
    private status _result;
    private readonly scg::List<msg_item> _items = new scg::List<msg_item>();
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2
    }
  
    [pb::ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    [pb::ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// items is declared before result and gets the lower tag. Protobuf readers match fields by
    /// tag, so a peer may send the two in either order.
    /// </summary>
    [pb::ProtoMember(3, Name=@"items", DataFormat = pb::DataFormat.Default)]
    public scg::List<msg_item> items {
      get { return _items; }
    }
    
    [pb::ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = pb::DataFormat.TwosComplement)]
    public global::NetProto.msg_g2c_items_sync_info.status result {
      get { return _result; }
      set { _result = value; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
