/*
 * Defines a protobuf-net message carrying required guid, server_timestamps, heroid and result,
 * followed by repeated uint money values and repeated msg_item entries. It has no optional
 * single-value member.
 */
#pragma warning disable CS1591, CS0612
 
#region Designer generated code
 
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace NetProto {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"msg_g2c_hero_repatriate")]
  public partial class msg_g2c_hero_repatriate : pb::IExtensible {
    private ulong _guid;
    private ulong _server_timestamps;
    /// <summary>
    /// heroid sits at tag 3 and result at tag 4 here, the reverse of msg_g2c_hero_training_speedup.
    /// Code copying between the two types must therefore go by property, not by tag.
    /// </summary>
    private uint _heroid;
    private status _result;
    private readonly scg::List<uint> _money = new scg::List<uint>();
    private readonly scg::List<msg_item> _item = new scg::List<msg_item>();
    /// <summary>
    /// Only three codes exist, and success is 1, so an unassigned _result (0) is none of them.
    /// </summary>
    [pb::ProtoContract(Name=@"status")]
    public enum status {
            
      [pb::ProtoEnum(Name=@"success", Value=1)] success = 1,
      [pb::ProtoEnum(Name=@"failed", Value=2)] failed = 2,
      [pb::ProtoEnum(Name=@"invalid_id", Value=3)] invalid_id = 3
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
    [pb::ProtoMember(3, IsRequired = true, Name=@"heroid", DataFormat = pb::DataFormat.TwosComplement)]
    public uint heroid {
      get { return _heroid; }
      set { _heroid = value; }
    }
    [pb::ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = pb::DataFormat.TwosComplement)]
    public global::NetProto.msg_g2c_hero_repatriate.status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Both lists are repeated and unpacked. An empty list produces no bytes, so a reader cannot
    /// tell an empty list from one never sent.
    /// </summary>
    [pb::ProtoMember(5, Name=@"money", DataFormat = pb::DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    [pb::ProtoMember(6, Name=@"item", DataFormat = pb::DataFormat.Default)]
    public scg::List<msg_item> item {
      get { return _item; }
    }
    
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
 
#pragma warning restore CS1591, CS0612
