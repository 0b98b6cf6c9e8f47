/*
 * Defines a protobuf-net message carrying a required ulong guid and a repeated list of int heroid
 * values at tag 2.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_c2g_request_hero_fighting")]
  public partial class msg_c2g_request_hero_fighting : pb::IExtensible {
    private ulong _guid;
    /// <summary>
    /// The elements are signed int here, unlike the uint ids in the other messages. With
    /// TwosComplement, a negative entry is sign-extended and costs ten bytes on the wire. The list
    /// is never null, and decoding appends to it.
    /// </summary>
    private readonly scg::List<int> _heroid = new scg::List<int>();
    [pb::ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    [pb::ProtoMember(2, Name=@"heroid", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<int> heroid {
      get { return _heroid; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
