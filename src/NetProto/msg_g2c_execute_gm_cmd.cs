/*
 * Defines a protobuf-net message with three required fields: guid (tag 1), server_timestamps (tag
 * 2) and result (tag 3), a success or fail status.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_execute_gm_cmd")]
  public class msg_g2c_execute_gm_cmd : global::ProtoBuf.IExtensible
  {
    public msg_g2c_execute_gm_cmd() {}
    
    private ulong _guid;
    /// <summary>
    /// Tag numbers and names fix the wire format, so changing them breaks exchange with the other
    /// side; TwosComplement writes the value as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    private NetProto.msg_g2c_execute_gm_cmd.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetProto.msg_g2c_execute_gm_cmd.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Holds fields with unknown tags that protobuf-net meets while reading, so they are kept if
    /// the message is written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      /// <summary>
      /// A new message's result is success, since 0 is the enum's default value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1
    }
  
  }
}
