/*
 * Declares protobuf-net data contracts for a request and reply protocol. Each msg_c2g_* class
 * carries a charguid and at most a few extra inputs. Each msg_g2c_* class carries the charguid,
 * server_timestampms, a required result taken from its own nested status enum, and then its reply
 * data. The classes hold no logic: a protobuf-net serializer reads the ProtoMember tags to encode
 * and decode them, and it writes fields in tag order, not declaration order. Repeated fields are
 * get-only lists created with the object, so they are never null, and an absent optional member
 * reads back as null or 0. Every class also keeps an extension object, so fields with undeclared
 * tags survive a decode followed by a re-encode.
 */
namespace NetProto
{
  /// <summary>
  /// Tags 1 to 3 are required and always written, even when their value is 0. Tags 4 to 7 are
  /// repeated, so empty lists add nothing to the encoded bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_use_gift_code")]
  public class msg_g2c_use_gift_code : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// _result is declared first but carries tag 3, and the encoding follows tag numbers, so
    /// reordering these fields leaves the bytes unchanged.
    /// </summary>
    private msg_g2c_use_gift_code.status _result;
    private ulong _char_guid;
    private ulong _server_timestampms;
    /// <summary>
    /// The field is readonly and initialized here, so hero is never null. protobuf-net fills a
    /// repeated field by adding to the existing list, which is why the property needs no setter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_Heros> _hero = new global::System.Collections.Generic.List<msg_Heros>();

    private readonly global::System.Collections.Generic.List<msg_item> _item = new global::System.Collections.Generic.List<msg_item>();

    private readonly global::System.Collections.Generic.List<msg_treasure> _treasure = new global::System.Collections.Generic.List<msg_treasure>();

    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _trap = new global::System.Collections.Generic.List<msg_TrapTotem>();

    /// <summary>
    /// Holds any fields read from the wire whose tags this class does not declare. It stays null
    /// until GetExtensionObject is called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

      /// <summary>
      /// Only the tag number 1 is encoded, not the Name. Because IsRequired is set, the field is
      /// written even at 0. A value of 1,000,000 costs the key byte 0x08 plus three varint bytes,
      /// since each varint byte carries 7 bits and 2^14 &lt; 1,000,000 &lt; 2^21.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"char_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong char_guid
    {
      get { return _char_guid; }
      set { _char_guid = value; }
    }

      /// <summary>
      /// Encoded as an unsigned varint, so its size grows with the value, up to ten bytes for the
      /// largest ulong.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }

      /// <summary>
      /// The enum travels as its number, so succeed is encoded as 18 00 (key 0x18 for field 3 as a
      /// varint). Renumbering a status member changes what the other side reads.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_use_gift_code.status result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// Each hero becomes its own tag-4 entry: key byte 0x22 (field 4, length-delimited), then the
    /// length, then that nested message's bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero
        {
      get { return _hero; }
        }

    /// <summary>
    /// item, treasure and trap follow the same pattern at tags 5, 6 and 7. Their entries may be
    /// interleaved on the wire and still land in the right list, because each entry carries its own
    /// tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> item
        {
      get { return _item; }
        }

    [global::ProtoBuf.ProtoMember(6, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> treasure
        {
      get { return _treasure; }
        }

    [global::ProtoBuf.ProtoMember(7, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap
        {
      get { return _trap; }
        }

    /// <summary>
    /// protobuf-net calls this to store and fetch unknown fields. Passing the field by ref lets
    /// Extensible create the object on first need and reuse it after that.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// The enum is nested per message, so this status and another message's status are separate
    /// types even where their members share a name and number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      /// <summary>
      /// Testing result only against succeed groups failed, invalid_code and has_used together.
      /// Telling them apart needs explicit comparisons.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_code", Value=2)]
      invalid_code = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"has_used", Value=3)]
      has_used = 3
    }

  }
  
  /// <summary>
  /// The only member is charguid. For charguid 42 the whole message encodes as the two bytes 08 2A.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_clear_com_attack_cd_tm")]
  public class msg_c2g_clear_com_attack_cd_tm : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Reply with the same three required header fields as the other replies, followed by a
    /// repeated money field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_clear_com_attack_cd_tm")]
    public class msg_g2c_clear_com_attack_cd_tm : global::ProtoBuf.IExtensible
    {
        private ulong _charguid;
        private ulong _server_timestampms;
        private msg_g2c_clear_com_attack_cd_tm.status _result;
        /// <summary>
        /// A repeated uint without IsPacked gets a separate key for each entry, so the list [5, 7]
        /// encodes as 20 05 20 07 rather than as one length-prefixed block.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_clear_com_attack_cd_tm.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Entries keep their list order through encode and decode, so a position in money means
        /// the same thing on both sides.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> money
        {
            get { return _money; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            /// <summary>
            /// Value 2 means money_unenough here, but in msg_g2c_use_gift_code.status the same
            /// number means invalid_code. A status number has meaning only within its own enum.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"money_unenough", Value = 2)]
            money_unenough = 2
        }
    }
  
  /// <summary>
  /// Contract names are not written to the wire. This request therefore encodes to the same bytes
  /// as the other charguid-only requests with the same charguid, and the receiver must learn the
  /// type from outside the payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_attack_load_status")]
  public class msg_c2g_attack_load_status : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Besides the header fields, carries money, a list of fight heroes, an optional captain and a
    /// list of treasures.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_attack_load_status")]
    public class msg_g2c_attack_load_status : global::ProtoBuf.IExtensible
    {
        private ulong _charguid;
        private ulong _server_timestampms;
        private msg_g2c_attack_load_status.status _result;
        /// <summary>
        /// An optional message field: null means absent. It is not written while null, and it stays
        /// null after decoding a message that omitted it, so readers check for null before use.
        /// </summary>
        private msg_Captain _fight_captain = null;
        private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
        /// <summary>
        /// Calling Serializer.Merge on an existing instance appends to this list rather than
        /// replacing it, so clear the list first when refilling an instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_FightHeroes> _fight_heroes = new global::System.Collections.Generic.List<msg_FightHeroes>();
        private readonly global::System.Collections.Generic.List<msg_treasure> _fight_treasure = new global::System.Collections.Generic.List<msg_treasure>();

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_attack_load_status.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(4, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> money
        {
            get { return _money; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_FightHeroes> fight_heroes
        {
            get { return _fight_heroes; }
        }

        /// <summary>
        /// IsRequired = false together with DefaultValue(null) makes the serializer skip this field
        /// whenever it is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"fight_captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Captain fight_captain
        {
            get { return _fight_captain; }
            set { _fight_captain = value; }
        }

        /// <summary>
        /// Any new member needs a tag not used in this class. An older reader files unknown tags
        /// into the extension object instead of misreading them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"fight_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_treasure> fight_treasure
        {
            get { return _fight_treasure; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            /// <summary>
            /// OK has no ProtoEnum attribute and shares the value 0 with succeed, so testing result
            /// == status.OK is the same as testing result == status.succeed. Enum.ToString on 0 may
            /// print either name.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,
            /// <summary>Name the callers use for succeed.</summary>
            OK = succeed,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }
  
  /// <summary>
  /// Unlike the charguid-only requests, this one carries a required cd_tm, a list of heroes and two
  /// optional nested messages that are left out of the encoding when null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_attack_calc_result")]
  public class msg_c2g_attack_calc_result : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    /// <summary>
    /// Required, so cd_tm is written even when it is 0, as 10 00 (key 0x10 for field 2 as a
    /// varint).
    /// </summary>
    private uint _cd_tm;
    private msg_FightVideoInfo _video = null;
    /// <summary>
    /// Defaults to null, so a decoded message without tag 5 leaves captain null.
    /// </summary>
    private msg_MapFightCaptainInfo _captain = null;
    private readonly global::System.Collections.Generic.List<msg_MapFightHeroes> _hero = new global::System.Collections.Generic.List<msg_MapFightHeroes>();

    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cd_tm
    {
      get { return _cd_tm; }
      set { _cd_tm = value; }
    }

    /// <summary>
    /// An empty list writes nothing, so the reader cannot tell an empty hero list from one the
    /// sender never filled.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_MapFightHeroes> hero
    {
      get { return _hero; }
    }

      /// <summary>
      /// Optional nested message at tag 4. When present it is written length-delimited after the
      /// hero entries, because encoding follows tag order.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"video", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public msg_FightVideoInfo video
      {
        get { return _video; }
        set { _video = value; }
      }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_MapFightCaptainInfo captain
    {
      get { return _captain; }
      set { _captain = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Adds a list of hero results, an optional captain and a required attack_cd_tm to the usual
    /// header fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_attack_calc_result")]
    public class msg_g2c_attack_calc_result : global::ProtoBuf.IExtensible
    {
        private ulong _charguid;
        private ulong _server_timestampms;
        private msg_g2c_attack_calc_result.status _result;
        private msg_Captain _captain = null;
        private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
        /// <summary>
        /// The element type msg_MapHeroesFightResult differs from the msg_MapFightHeroes used in
        /// the request, so the two lists cannot be copied between the messages directly.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_MapHeroesFightResult> _heroes = new global::System.Collections.Generic.List<msg_MapHeroesFightResult>();
        private uint _attack_cd_tm;

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_attack_calc_result.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(4, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> money
        {
            get { return _money; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_MapHeroesFightResult> heroes
        {
            get { return _heroes; }
        }

        /// <summary>
        /// Stays null when the sender omits tag 6, so readers check it before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Captain captain
        {
            get { return _captain; }
            set { _captain = value; }
        }

        /// <summary>
        /// Required, so attack_cd_tm is always written, as 38 00 when it is 0 (key (7 &lt;&lt; 3) |
        /// 0 = 0x38).
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"attack_cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attack_cd_tm
        {
            get { return _attack_cd_tm; }
            set { _attack_cd_tm = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            /// <summary>
            /// OK aliases succeed with value 0, as in msg_g2c_attack_load_status.status. Both names
            /// compare equal.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,
            /// <summary>Name the callers use for succeed.</summary>
            OK = succeed,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }
  
  /// <summary>
  /// Charguid-only request whose encoding is identical to the other single-field requests.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_defence_load_status")]
  public class msg_c2g_defence_load_status : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Holds an optional captain at tag 4 and a hero list at tag 5 after the header.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_defence_load_status")]
    public class msg_g2c_defence_load_status : global::ProtoBuf.IExtensible
    {
        private ulong _charguid;
        private ulong _server_timestampms;
        private msg_g2c_defence_load_status.status _result;
        private msg_Captain _captain = null;
        private readonly global::System.Collections.Generic.List<msg_FightHeroes> _hero = new global::System.Collections.Generic.List<msg_FightHeroes>();

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_defence_load_status.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Here captain is tag 4 and the hero list is tag 5. msg_g2c_attack_load_status uses 5 for
        /// heroes and 6 for its captain, so tag numbers cannot be carried over between these
        /// classes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Captain captain
        {
            get { return _captain; }
            set { _captain = value; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_FightHeroes> hero
        {
            get { return _hero; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        /// <summary>
        /// Only succeed and failed exist here, so any other number read into result has no named
        /// member in this enum.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }
  
  /// <summary>
  /// Carries just the charguid, encoded as tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_activity_base_load")]
  public class msg_c2g_activity_base_load : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Reply whose only payload beyond the header is the required ad_times count.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_activity_base_load")]
    public class msg_g2c_activity_base_load : global::ProtoBuf.IExtensible
    {
        private ulong _charguid;
        private ulong _server_timestampms;
        private msg_g2c_activity_base_load.status _result;
        private uint _ad_times;

        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_activity_base_load.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Required uint, so it is present after every decode. A value of 0 still costs two bytes
        /// (20 00).
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"ad_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ad_times
        {
            get { return _ad_times; }
            set { _ad_times = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }
  
  /// <summary>
  /// Request carrying only the charguid, encoded under tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_load")]
  public class msg_c2g_kingdefence_load : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Mixes required fields (tags 1 to 4 and 13) with optional numbers (tags 5 to 10) and two
    /// repeated lists (tags 11 and 12). Only the optional numbers can be absent from the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_kingdefence_load")]
    public class msg_g2c_kingdefence_load : global::ProtoBuf.IExtensible
    {
        private ulong _charguid;
        private ulong _server_timestampms;
        private msg_g2c_kingdefence_load.status _result;
        /// <summary>
        /// Required bool, always written as 20 00 or 20 01.
        /// </summary>
        private bool _is_started;
        /// <summary>
        /// These default(uint) initializers match the DefaultValue attributes below. Both must stay
        /// 0 together: the serializer skips a field equal to its declared default, and the reader
        /// then keeps the initializer value.
        /// </summary>
        private uint _cd_tm = default(uint);
        private uint _level_id = default(uint);
        private uint _diff_id = default(uint);
        private uint _defenc_id = default(uint);
        private uint _skill_point = default(uint);
        /// <summary>
        /// Never null. Decoded magicb entries are added in wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_magicb> _magic_id = new global::System.Collections.Generic.List<msg_magicb>();

        private readonly global::System.Collections.Generic.List<msg_magicr> _magic_info = new global::System.Collections.Generic.List<msg_magicr>();

        private uint _magic_coin = default(uint);
        private bool _is_open = default(bool);
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charguid
        {
            get { return _charguid; }
            set { _charguid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_kingdefence_load.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"is_started", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_started
        {
            get { return _is_started; }
            set { _is_started = value; }
        }

        /// <summary>
        /// When cd_tm is 0 it is omitted, and the reader sees 0 either way. A value of 30 encodes
        /// as 28 1E (key 0x28 for field 5).
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint cd_tm
        {
            get { return _cd_tm; }
            set { _cd_tm = value; }
        }

        /// <summary>
        /// level_id, diff_id, defenc_id and skill_point follow the same optional pattern as cd_tm:
        /// each is left off the wire at 0, so 0 and absent read back the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"level_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint level_id
        {
            get { return _level_id; }
            set { _level_id = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"diff_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint diff_id
        {
            get { return _diff_id; }
            set { _diff_id = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"defenc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint defenc_id
        {
            get { return _defenc_id; }
            set { _defenc_id = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"skill_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint skill_point
        {
            get { return _skill_point; }
            set { _skill_point = value; }
        }

        /// <summary>
        /// Tag 10, the last optional number. The two lists that follow use tags 11 and 12, and
        /// is_open ends the message at tag 13.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"magic_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint magic_coin
        {
            get { return _magic_coin; }
            set { _magic_coin = value; }
        }

        /// <summary>
        /// Each entry is written with key 0x5A ((11 &lt;&lt; 3) | 2), followed by its length and
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"magic_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_magicb> magic_id
        {
            get { return _magic_id; }
        }

        /// <summary>
        /// Entries use key 0x62 ((12 &lt;&lt; 3) | 2). magic_id and magic_info are separate lists,
        /// so nothing in this class keeps them the same length.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"magic_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_magicr> magic_info
        {
            get { return _magic_info; }
        }

        /// <summary>
        /// Unlike the optional uints above, is_open is required and so always written: 68 00 when
        /// false, 68 01 when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"is_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_open
        {
            get { return _is_open; }
            set { _is_open = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            /// <summary>
            /// r_success has no ProtoEnum attribute and equals succeed at 0, so both names test the
            /// same value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,
            /// <summary>Name the callers use for succeed.</summary>
            r_success = succeed,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }
    }
  
  /// <summary>
  /// diff_lv is required and therefore always sent. For charguid 42 and diff_lv 3 the message
  /// encodes as 08 2A 10 03.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_start")]
  public class msg_c2g_kingdefence_start : global::ProtoBuf.IExtensible
  {
    private ulong _charguid;
    private uint _diff_lv;
    private global::ProtoBuf.IExtension extensionObject;

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"diff_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint diff_lv
    {
      get { return _diff_lv; }
      set { _diff_lv = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
