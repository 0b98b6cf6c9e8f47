/*
 * Defines protobuf-net data contracts for a set of paired messages: short ones carrying a
 * character id plus at most a few scalars (an index, points, a win flag, a position), and replies
 * carrying that id, a server timestamp, a nested status code and repeated lists of amounts, ids,
 * items, treasures, heroes, traps and an optional captain. Each class holds only fields and
 * accessors, and protobuf-net reads the ProtoMember numbers and formats to write and read them.
 * The wire number, not the property name or its place in the class, is what the other side must
 * match. Every class keeps an extension slot so fields it does not declare survive a read and a
 * later write.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
#region Messages
namespace NetProto { 

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_start")]
  public partial class msg_g2c_kingdefence_start : pb::IExtensible
  {
    /// <summary>
    /// Backing field for wire field 1; a new instance holds 0, and because the property is required
    /// protobuf-net still writes it as a tag byte plus a single zero byte instead of leaving it
    /// out.
    /// </summary>
    private ulong _charguid;
    /// <summary>
    /// Leaves every scalar at 0 and every list empty; protobuf-net builds instances through this
    /// constructor before filling them.
    /// </summary>
    public msg_g2c_kingdefence_start() {}
    
    /// <summary>
    /// TwosComplement writes the ulong as a plain varint of 7 bits per byte, so an id of 100 takes
    /// one byte, 300 takes two (0xAC 0x02) and values from 2^63 up take ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    /// <summary>
    /// Required like the id, so a timestamp left at 0 is still sent as 0 rather than omitted.
    /// </summary>
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// The enum default is 0, which is succeed here, so a reply built without setting result
    /// reports success.
    /// </summary>
    private status _result;
    /// <summary>
    /// The status goes on the wire as the varint of its number, for example in_cool_down as 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Readonly and created with the instance, so the list is never null; protobuf-net adds decoded
    /// values into it, which means reading into an instance that already holds values appends
    /// rather than replaces.
    /// </summary>
    private readonly scg::List<uint> _money = new scg::List<uint>();
    /// <summary>
    /// Not required and not packed, so each element carries its own tag: money {5, 300} takes five
    /// bytes (tag, 5, tag, 0xAC, 0x02), and an empty list writes nothing at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    /// <summary>
    /// Field 5 in this message; the fight reply below uses 4 for a property of the same name, so
    /// each class must be matched against its own peer layout.
    /// </summary>
    private uint _defenc_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"defenc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defenc_id {
      get { return _defenc_id; }
      set { _defenc_id = value; }
    }
    /// <summary>
    /// Same list rules as money: never null, appended on read, absent from the wire when empty.
    /// </summary>
    private readonly scg::List<uint> _magic_ids = new scg::List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"magic_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> magic_ids {
      get { return _magic_ids; }
    }
    
    /// <summary>
    /// Stays null until protobuf-net meets a field number this class does not declare, or a caller
    /// asks with createIfMissing true.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reached only through an IExtensible reference;
    /// the ref lets the library create the store once and keep it in this instance's field.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Each message nests its own enum called status, so two statuses with the same member name are
    /// different types and need a cast to compare.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      /// <summary>
      /// Being 0, this is also the value an unset result holds.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"in_cool_down", Value=2)]
      in_cool_down = 2,
            
      /// <summary>
      /// Codes 3 to 5 are this message's own reasons; other status enums in this namespace give 2
      /// and 3 different meanings, so a raw number only makes sense alongside its message type.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_deff_lv", Value=3)]
      invalid_deff_lv = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"has_started", Value=4)]
      has_started = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"not_open", Value=5)]
      not_open = 5
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_clear")]
  public partial class msg_c2g_kingdefence_clear : pb::IExtensible
  {
    
    /// <summary>
    /// The only field in this message, so a serialized instance is always exactly one tag plus the
    /// id varint, plus any extension data.
    /// </summary>
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    /// <summary>
    /// Same extension slot as in the other classes, kept per instance.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_clear")]
  public partial class msg_g2c_kingdefence_clear : pb::IExtensible
  {
    private ulong _charguid;
    
    /// <summary>
    /// Leaves result at succeed and money empty until the sender fills them.
    /// </summary>
    public msg_g2c_kingdefence_clear() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// Defaults to succeed (0), like every reply result here.
    /// </summary>
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Field 4, same unpacked list encoding as the start reply's money.
    /// </summary>
    private readonly scg::List<uint> _money = new scg::List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      /// <summary>
      /// Here 2 means money_unenough, while the start reply uses 2 for in_cool_down.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=2)]
      money_unenough = 2
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_fight")]
  public partial class msg_c2g_kingdefence_fight : pb::IExtensible
  {
    
    /// <summary>
    /// Carries only the id, so field 1 is the whole message.
    /// </summary>
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_fight")]
  public partial class msg_g2c_kingdefence_fight : pb::IExtensible
  {
    private ulong _charguid;
    
    /// <summary>
    /// A new instance reports succeed with defenc_id 0 and no magic ids.
    /// </summary>
    public msg_g2c_kingdefence_fight() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Declared before defenc_id yet numbered 5; protobuf-net writes in field-number order, so
    /// defenc_id (4) comes first on the wire, and reordering declarations changes nothing while
    /// renumbering breaks the peer.
    /// </summary>
    private readonly scg::List<uint> _magic_ids = new scg::List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"magic_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> magic_ids {
      get { return _magic_ids; }
    }
    
    private uint _defenc_id;
    /// <summary>
    /// Field 4 in this message, unlike field 5 in the start reply.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"defenc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defenc_id {
      get { return _defenc_id; }
      set { _defenc_id = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      /// <summary>
      /// Codes 2 and 3 are specific to this reply.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"max_levels", Value=2)]
      max_levels = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"no_start", Value=3)]
      no_start = 3
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_buy_magic")]
  public partial class msg_c2g_kingdefence_buy_magic : pb::IExtensible
  {
    
    /// <summary>
    /// All four fields of this message are required, so every one is written even when 0.
    /// </summary>
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    /// <summary>
    /// Because the field is required, an index of 0 is still written and cannot be told apart from
    /// an unset one by its absence.
    /// </summary>
    private uint _buy_idx;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buy_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint buy_idx {
      get { return _buy_idx; }
      set { _buy_idx = value; }
    }
    private uint _skill_point;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skill_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skill_point {
      get { return _skill_point; }
      set { _skill_point = value; }
    }
    /// <summary>
    /// Field 4, written as a plain varint like skill_point.
    /// </summary>
    private uint _magic_coin;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"magic_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint magic_coin {
      get { return _magic_coin; }
      set { _magic_coin = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_buy_magic")]
  public partial class msg_g2c_kingdefence_buy_magic : pb::IExtensible
  {
    /// <summary>
    /// This reply carries only id, timestamp and result, with no lists.
    /// </summary>
    private ulong _charguid;
    
    public msg_g2c_kingdefence_buy_magic() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      /// <summary>
      /// Value 2 means no_existed in this reply only.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"no_existed", Value=2)]
      no_existed = 2
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_result")]
  public partial class msg_c2g_kingdefence_result : pb::IExtensible
  {
    /// <summary>
    /// The id is field 1 and is_win field 2; both are required.
    /// </summary>
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private bool _is_win;
    /// <summary>
    /// A bool is written as a varint 0 or 1, and as a required field a loss is sent explicitly as
    /// 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_win {
      get { return _is_win; }
      set { _is_win = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_result")]
  public partial class msg_g2c_kingdefence_result : pb::IExtensible
  {
    private ulong _charguid;
    
    public msg_g2c_kingdefence_result() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Required, so a cd_tm of 0 is still sent.
    /// </summary>
    private uint _cd_tm;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cd_tm {
      get { return _cd_tm; }
      set { _cd_tm = value; }
    }
    private readonly scg::List<uint> _money = new scg::List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    /// <summary>
    /// DataFormat.Default writes each msg_item as its own length-prefixed nested message under tag
    /// 6, one per element.
    /// </summary>
    private readonly scg::List<msg_item> _item = new scg::List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<msg_item> item {
      get { return _item; }
    }
    
    /// <summary>
    /// Same nested-message encoding as item, under tag 7.
    /// </summary>
    private readonly scg::List<msg_treasure> _trea = new scg::List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(7, Name=@"trea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<msg_treasure> trea {
      get { return _trea; }
    }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      /// <summary>
      /// The OK alias below shares value 0, so the two names compare equal, a switch may hold a
      /// case for only one of them, and ToString of 0 may give either name.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      /// <summary>Name the callers use for succeed.</summary>
      OK = succeed,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      /// <summary>
      /// Value 2 is no_challenge here; the fight reply's status uses 2 for max_levels.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"no_challenge", Value=2)]
      no_challenge = 2
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_adventure_load")]
  public partial class msg_c2g_adventure_load : pb::IExtensible
  {
    
    /// <summary>
    /// The request carries only the character id.
    /// </summary>
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_adventure_load")]
  public partial class msg_g2c_adventure_load : pb::IExtensible
  {
    private ulong _charguid;
    
    public msg_g2c_adventure_load() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Fields 4 to 6 are three required counters, each written even when 0.
    /// </summary>
    private uint _hero_times;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hero_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_times {
      get { return _hero_times; }
      set { _hero_times = value; }
    }
    private uint _trea_times;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"trea_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint trea_times {
      get { return _trea_times; }
      set { _trea_times = value; }
    }
    private uint _trap_times;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"trap_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint trap_times {
      get { return _trap_times; }
      set { _trap_times = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Only two outcomes exist for this reply: 0 and 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_adventure_fight")]
  public partial class msg_c2g_adventure_fight : pb::IExtensible
  {
    
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    /// <summary>
    /// TwosComplement sign-extends a negative int before the varint, so pos 3 takes one byte but
    /// pos -1 takes ten.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos {
      get { return _pos; }
      set { _pos = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_adventure_fight")]
  public partial class msg_g2c_adventure_fight : pb::IExtensible
  {
    private ulong _charguid;
    
    /// <summary>
    /// New instances report succeed with timestamp 0.
    /// </summary>
    public msg_g2c_adventure_fight() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      /// <summary>
      /// As in the result reply above, OK below is the same value as succeed.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      /// <summary>Name the callers use for succeed.</summary>
      OK = succeed,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"not_open", Value=2)]
      not_open = 2,
            
      /// <summary>
      /// Here 3 means in_cd_tm, unlike no_start in the fight reply's status.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"in_cd_tm", Value=3)]
      in_cd_tm = 3
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_adventure_result")]
  public partial class msg_c2g_adventure_result : pb::IExtensible
  {
    
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    /// <summary>
    /// Same encoding as the fight request's pos: negative values cost ten bytes.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos {
      get { return _pos; }
      set { _pos = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_adventure_result")]
  public partial class msg_g2c_adventure_result : pb::IExtensible
  {
    private ulong _charguid;
    
    public msg_g2c_adventure_result() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result {
      get { return _result; }
      set { _result = value; }
    }
    private readonly scg::List<uint> _money = new scg::List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> money {
      get { return _money; }
    }
    
    /// <summary>
    /// Each msg_Heros element is a nested message under tag 5; the list is empty, not null, when
    /// none were sent.
    /// </summary>
    private readonly scg::List<msg_Heros> _hero = new scg::List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(5, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<msg_Heros> hero {
      get { return _hero; }
    }
    
    private readonly scg::List<msg_item> _item = new scg::List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<msg_item> item {
      get { return _item; }
    }
    
    private readonly scg::List<msg_treasure> _trea = new scg::List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(7, Name=@"trea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<msg_treasure> trea {
      get { return _trea; }
    }
    
    /// <summary>
    /// Same nested-message list encoding, under tag 8.
    /// </summary>
    private readonly scg::List<msg_TrapTotem> _trap = new scg::List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(8, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<msg_TrapTotem> trap {
      get { return _trap; }
    }
    
    /// <summary>
    /// Unlike the lists, this can be null, both on a new instance and after reading a message
    /// without field 9.
    /// </summary>
    private msg_Captain _captain;
    /// <summary>
    /// Not required and defaulting to null, so a null captain writes nothing; readers must check
    /// for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_Captain captain {
      get { return _captain; }
      set { _captain = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      /// <summary>Name the callers use for succeed.</summary>
      OK = succeed,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      /// <summary>
      /// Value 2 is not_open here, matching the fight reply's not_open number.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"not_open", Value=2)]
      not_open = 2
    }
  
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_pveact_load_base")]
  public partial class msg_c2g_pveact_load_base : pb::IExtensible
  {
    /// <summary>
    /// Named guid rather than charguid, but on the wire only field number 1 counts.
    /// </summary>
    private ulong _guid;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Same extension slot as the other classes, kept per instance.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion

#endregion Designer generated code
