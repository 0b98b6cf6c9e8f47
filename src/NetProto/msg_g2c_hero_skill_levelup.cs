/*
 * Defines a protobuf-net message with required guid, server_timestamps and status result, an
 * optional msg_Heros at tag 4, and repeated money (uint) and items (msg_item) lists at tags 5 and
 * 6. Its status enum offers eight codes, the widest set among these message types.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_hero_skill_levelup")]
  public partial class msg_g2c_hero_skill_levelup : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestamps;
    private status _result;
    private msg_Heros _hero;
    private readonly scg::List<uint> _money = new scg::List<uint>();
    private readonly scg::List<msg_item> _items = new scg::List<msg_item>();
    /// <summary>
    /// Here 3 is named invalid_hero_id, where other enums call that code invalid_id. Only the
    /// number travels on the wire, so the different name changes no bytes.
    /// </summary>
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2,
      [pb::ProtoEnum(Name=@"invalid_hero_id", Value=3)] invalid_hero_id = 3,
      [pb::ProtoEnum(Name=@"sk_level_max", Value=4)] sk_level_max = 4,
      [pb::ProtoEnum(Name=@"item_unenough", Value=5)] item_unenough = 5,
      [pb::ProtoEnum(Name=@"res_unenough", Value=6)] res_unenough = 6,
      [pb::ProtoEnum(Name=@"lvup_failed", Value=7)] lvup_failed = 7,
      /// <summary>
      /// Values run contiguously from 1 through 8. A new code would need an unused number such as
      /// 9, so that existing numbers keep their meaning for peers.
      /// </summary>
      [pb::ProtoEnum(Name=@"cannot_use", Value=8)] cannot_use = 8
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
    public global::NetProto.msg_g2c_hero_skill_levelup.status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// With default(msg_Heros) as the DefaultValue, the serializer skips tag 4 when hero equals
    /// that default.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(msg_Heros))]
    [pb::ProtoMember(4, IsRequired = false, Name=@"hero", DataFormat = pb::DataFormat.Default)]
    public msg_Heros hero {
      get { return _hero; }
      set { _hero = value; }
    }
    [pb::ProtoMember(5, Name=@"money", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    /// <summary>
    /// Readonly with no setter, so protobuf-net fills the existing instance by adding to it.
    /// Merging into an already populated object appends to the list rather than replacing it.
    /// </summary>
    [pb::ProtoMember(6, Name=@"items", DataFormat = pb::DataFormat.Default)]
    public scg::List<msg_item> items {
      get { return _items; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
