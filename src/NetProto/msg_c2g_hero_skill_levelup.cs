/*
 * Defines a protobuf-net message with three required integer members: guid, heroid and itemid, at
 * tags 1 to 3.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_c2g_hero_skill_levelup")]
  public partial class msg_c2g_hero_skill_levelup : pb::IExtensible {
    private ulong _guid;
    private uint _heroid;
    private uint _itemid;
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
    /// <summary>
    /// Tag 3 is the wire identity of itemid. The binary form carries only the number, so changing
    /// it breaks decoding by any peer built against the current numbering.
    /// </summary>
    [pb::ProtoMember(3, IsRequired = true, Name=@"itemid", DataFormat = pb::DataFormat.TwosComplement)]
    public uint itemid {
      get { return _itemid; }
      set { _itemid = value; }
    }
    
    /// <summary>
    /// Holds fields read from the wire that match no declared tag; protobuf-net fills it lazily
    /// through GetExtensionObject.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
