/*
 * Defines a protobuf-net message with required guid, server_timestamps, status result and heroid
 * at tags 1 to 4, plus a repeated uint money list at tag 5.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_hero_training_speedup")]
  public partial class msg_g2c_hero_training_speedup : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestamps;
    private status _result;
    /// <summary>
    /// heroid is tag 4 and result is tag 3 here. Only the tag numbers fix the wire layout, whatever
    /// order the fields are declared in.
    /// </summary>
    private uint _heroid;
    private readonly scg::List<uint> _money = new scg::List<uint>();
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2,
      [pb::ProtoEnum(Name=@"invalid_id", Value=3)] invalid_id = 3,
      /// <summary>
      /// res_unenough is 4 in this enum, so it must not be compared numerically with res_unenough
      /// in the other message types.
      /// </summary>
      [pb::ProtoEnum(Name=@"res_unenough", Value=4)] res_unenough = 4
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
    public global::NetProto.msg_g2c_hero_training_speedup.status result {
      get { return _result; }
      set { _result = value; }
    }
    [pb::ProtoMember(4, IsRequired = true, Name=@"heroid", DataFormat = pb::DataFormat.TwosComplement)]
    public uint heroid {
      get { return _heroid; }
      set { _heroid = value; }
    }
    /// <summary>
    /// Each money element becomes its own tag-5 varint field; the list starts empty and is never
    /// replaced.
    /// </summary>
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
