/*
 * Defines a protobuf-net message made only of required scalars: guid, server_timestampms, and a
 * status result that is either success (1) or failed (2).
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_sync_hero_fighting")]
  public partial class msg_g2c_sync_hero_fighting : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestampms;
    private status _result;
    /// <summary>
    /// There is no 0 member, so a message built without setting result still holds 0, which matches
    /// neither named code.
    /// </summary>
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
    /// IsRequired tells protobuf-net to write tag 3 even for values it would otherwise skip as
    /// defaults.
    /// </summary>
    [pb::ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = pb::DataFormat.TwosComplement)]
    public global::NetProto.msg_g2c_sync_hero_fighting.status result {
      get { return _result; }
      set { _result = value; }
    }
    
    /// <summary>
    /// Keeps unrecognised fields, so a message decoded and re-encoded passes them through
    /// unchanged.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
