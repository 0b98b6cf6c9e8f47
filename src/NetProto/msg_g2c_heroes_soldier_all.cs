/*
 * Defines a protobuf-net message with required guid, server_timestamps and a three-value status
 * result, plus two repeated uint lists: heroid at tag 4 and money at tag 5.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_heroes_soldier_all")]
  public partial class msg_g2c_heroes_soldier_all : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestamps;
    private status _result;
    /// <summary>
    /// Unlike the single heroid on other messages, heroid here is a list. The readonly field keeps
    /// the collection non-null, and it starts empty.
    /// </summary>
    private readonly scg::List<uint> _heroid = new scg::List<uint>();
    private readonly scg::List<uint> _money = new scg::List<uint>();
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2,
      /// <summary>
      /// res_unenough is 3 in this enum, the number msg_g2c_hero_gp's enum gives to invalid_id.
      /// </summary>
      [pb::ProtoEnum(Name=@"res_unenough", Value=3)] res_unenough = 3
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
    public global::NetProto.msg_g2c_heroes_soldier_all.status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Repeated without IsPacked, so N ids cost N separate tag-4 fields, and a reader appends them
    /// in the order received.
    /// </summary>
    [pb::ProtoMember(4, Name=@"heroid", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<uint> heroid {
      get { return _heroid; }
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
