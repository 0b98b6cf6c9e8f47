/*
 * Defines a protobuf-net message holding a required ulong guid, a required uint heroid and a
 * repeated uint useid list. The attributes alone drive serialization; the class has no logic of
 * its own. Fields read from the wire that match no declared tag are kept in the extension object,
 * so they are written back out on re-serialize.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_c2g_hero_gp")]
  public partial class msg_c2g_hero_gp : pb::IExtensible {
    private ulong _guid;
    private uint _heroid;
    /// <summary>
    /// Readonly and created up front, so useid is never null; callers fill it with Add, and an
    /// empty list writes no tag 3 entries at all.
    /// </summary>
    private readonly scg::List<uint> _useid = new scg::List<uint>();
    [pb::ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    [pb::ProtoMember(2, IsRequired = true, Name=@"heroid", DataFormat = pb::DataFormat.TwosComplement)]
    public uint heroid {
      get { return _heroid; }
      set { _heroid = value; }
    }
    [pb::ProtoMember(3, Name=@"useid", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<uint> useid {
      get { return _useid; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
