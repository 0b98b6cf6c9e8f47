/*
 * Defines a protobuf-net message with required guid, server_timestamps and status result, an
 * optional msg_Heros, and four repeated lists holding uint values and msg_item entries. The status
 * enum is nested, so this type has its own code set, separate from the same-named enums elsewhere.
 * The lists are readonly and always present. An empty repeated field writes nothing, so a reader
 * sees an empty list both when nothing was added and when the field was never sent.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_hero_gp")]
  public partial class msg_g2c_hero_gp : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestamps;
    private status _result;
    private msg_Heros _hero;
    private readonly scg::List<uint> _del_id = new scg::List<uint>();
    private readonly scg::List<uint> _money = new scg::List<uint>();
    private readonly scg::List<msg_item> _add_item = new scg::List<msg_item>();
    private readonly scg::List<msg_item> _del_item = new scg::List<msg_item>();
    /// <summary>
    /// Values start at 1, so a fresh _result holds 0, which matches no member until result is
    /// assigned.
    /// </summary>
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2,
      [pb::ProtoEnum(Name=@"invalid_id", Value=3)] invalid_id = 3,
      [pb::ProtoEnum(Name=@"can_not_upgrade", Value=4)] can_not_upgrade = 4,
      [pb::ProtoEnum(Name=@"res_unenough", Value=5)] res_unenough = 5,
      [pb::ProtoEnum(Name=@"item_unenough", Value=6)] item_unenough = 6,
      /// <summary>
      /// The numbers, not the names, go on the wire, so they must stay stable; a peer decodes 7 as
      /// hero_unenough only while both sides agree.
      /// </summary>
      [pb::ProtoEnum(Name=@"hero_unenough", Value=7)] hero_unenough = 7
    }
  
    [pb::ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    [pb::ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = pb::DataFormat.TwosComplement)]
    public ulong server_timestamps {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    [pb::ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = pb::DataFormat.TwosComplement)]
    public global::NetProto.msg_g2c_hero_gp.status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Optional tag 4: the serializer writes hero only when it differs from the default given here,
    /// so a reader may find hero left at that default.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(msg_Heros))]
    [pb::ProtoMember(4, IsRequired = false, Name=@"hero", DataFormat = pb::DataFormat.Default)]
    public msg_Heros hero {
      get { return _hero; }
      set { _hero = value; }
    }
    /// <summary>
    /// Repeated and unpacked: each element is written as its own tag-5 field, and on read the
    /// elements are appended to the existing list in wire order.
    /// </summary>
    [pb::ProtoMember(5, Name=@"del_id", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<uint> del_id {
      get { return _del_id; }
    }
    
    [pb::ProtoMember(6, Name=@"money", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    [pb::ProtoMember(7, Name=@"add_item", DataFormat = pb::DataFormat.Default)]
    public scg::List<msg_item> add_item {
      get { return _add_item; }
    }
    
    [pb::ProtoMember(8, Name=@"del_item", DataFormat = pb::DataFormat.Default)]
    public scg::List<msg_item> del_item {
      get { return _del_item; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
