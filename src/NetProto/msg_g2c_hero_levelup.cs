/*
 * Defines a protobuf-net message with required guid, server_timestamps and a nested status result,
 * an optional msg_Heros at tag 4, and a repeated uint money list at tag 5.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_hero_levelup")]
  public partial class msg_g2c_hero_levelup : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestamps;
    private status _result;
    private msg_Heros _hero;
    private readonly scg::List<uint> _money = new scg::List<uint>();
    /// <summary>
    /// res_unenough is 6 here but 5 in msg_g2c_hero_gp's enum, so codes cannot be mapped between
    /// message types by number.
    /// </summary>
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2,
      [pb::ProtoEnum(Name=@"invalid_id", Value=3)] invalid_id = 3,
      [pb::ProtoEnum(Name=@"invalid_level", Value=4)] invalid_level = 4,
      /// <summary>
      /// No member uses 5, so 5 is not a named status in this enum.
      /// </summary>
      [pb::ProtoEnum(Name=@"res_unenough", Value=6)] res_unenough = 6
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
    public global::NetProto.msg_g2c_hero_levelup.status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// With IsRequired = false, hero is emitted only when set to something other than its default,
    /// so a reader must allow it to be absent.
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
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
