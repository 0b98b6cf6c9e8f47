/*
 * Defines protobuf-net message contracts: player building and trap placements, several kinds of
 * map point, and battle commands that each begin with a float time. Each class only holds data.
 * Its ProtoMember tag numbers and value types, not its property names, fix the encoded layout, so
 * every party that reads or writes these messages must agree on them. The protobuf-net runtime
 * reads and writes the public properties. List members are created once and filled in place. Each
 * class also keeps an extension store, so fields whose tags it does not declare survive a read and
 * a later write.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProto
{
    /// <summary>
    /// The five scalar members are IsRequired, so protobuf-net writes them on every serialization
    /// even when they hold zero. Only the hero list can be missing from the encoded bytes, and it
    /// is missing when it is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_PlayerBuildingInfo")]
    public class msg_PlayerBuildingInfo : IExtensible
    {
        /// <summary>
        /// TwosComplement encodes this as a varint. An int is sign-extended first, so a negative id
        /// such as -1 takes ten bytes, while 5 takes one.
        /// </summary>
        private int _buildingId;
        [ProtoMember(1, IsRequired = true, Name = @"buildingId", DataFormat = DataFormat.TwosComplement)]
        public int buildingId
        {
            get { return _buildingId; }
            set { _buildingId = value; }
        }
        private uint _dataId;
        [ProtoMember(2, IsRequired = true, Name = @"dataId", DataFormat = DataFormat.TwosComplement)]
        public uint dataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }
        /// <summary>
        /// Carried as an unsigned varint. This class gives no meaning to any particular value, so
        /// values from 0 up to uint.MaxValue all round-trip.
        /// </summary>
        private uint _isbuilding;
        [ProtoMember(3, IsRequired = true, Name = @"isbuilding", DataFormat = DataFormat.TwosComplement)]
        public uint isbuilding
        {
            get { return _isbuilding; }
            set { _isbuilding = value; }
        }
        /// <summary>
        /// The position is split into two signed ints with tags 4 and 5. Like buildingId, a
        /// negative coordinate costs ten bytes on the wire.
        /// </summary>
        private int _posX;
        [ProtoMember(4, IsRequired = true, Name = @"posX", DataFormat = DataFormat.TwosComplement)]
        public int posX
        {
            get { return _posX; }
            set { _posX = value; }
        }
        private int _posY;
        [ProtoMember(5, IsRequired = true, Name = @"posY", DataFormat = DataFormat.TwosComplement)]
        public int posY
        {
            get { return _posY; }
            set { _posY = value; }
        }
        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net fills it by adding to this same
        /// instance. Deserializing into an object that already holds heroes appends rather than
        /// replaces, and callers change the list with Add or Clear.
        /// </summary>
        private readonly List<msg_CampHero> _hero = new List<msg_CampHero>();
        /// <summary>
        /// DataFormat.Default writes each msg_CampHero as its own length-delimited nested message
        /// under tag 6, one entry per element, in list order.
        /// </summary>
        [ProtoMember(6, Name = @"hero", DataFormat = DataFormat.Default)]
        public List<msg_CampHero> hero
        {
            get { return _hero; }
        }
        /// <summary>
        /// Holds any fields read from the wire whose tags this class does not declare, so they are
        /// written back out when the object is serialized again.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this. With createIfMissing false the helper returns the current
        /// store, which may be null. With true it creates a store and saves it into extensionObject
        /// through the ref argument.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four required members with tags 1 to 4. This message has no list, so every encoded
    /// msg_PlayerTrapTotem carries all four fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_PlayerTrapTotem")]
    public class msg_PlayerTrapTotem : IExtensible
    {
        private uint _dataId;
        [ProtoMember(1, IsRequired = true, Name = @"dataId", DataFormat = DataFormat.TwosComplement)]
        public uint dataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }
        /// <summary>
        /// qt is an unsigned varint: 100 fits in one byte, while 300 needs two.
        /// </summary>
        private uint _qt;
        [ProtoMember(2, IsRequired = true, Name = @"qt", DataFormat = DataFormat.TwosComplement)]
        public uint qt
        {
            get { return _qt; }
            set { _qt = value; }
        }
        private int _posX;
        [ProtoMember(3, IsRequired = true, Name = @"posX", DataFormat = DataFormat.TwosComplement)]
        public int posX
        {
            get { return _posX; }
            set { _posX = value; }
        }
        private int _posY;
        [ProtoMember(4, IsRequired = true, Name = @"posY", DataFormat = DataFormat.TwosComplement)]
        public int posY
        {
            get { return _posY; }
            set { _posY = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //大地图
    //宝箱
    [Serializable, ProtoContract(Name = @"msg_BoxPoint")]
    public class msg_BoxPoint : IExtensible
    {
        /// <summary>
        /// pos is one int, not the X/Y pair used by the building and trap messages. This file does
        /// not decide how it maps to coordinates.
        /// </summary>
        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// dataid is a ulong here, unlike the uint data ids of the building messages, so values
        /// above uint.MaxValue fit. A varint ulong takes up to ten bytes.
        /// </summary>
        private ulong _dataid;
        [ProtoMember(2, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public ulong dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //挖矿点
    [Serializable, ProtoContract(Name = @"msg_DigPoint")]
    public class msg_DigPoint : IExtensible
    {
        /// <summary>
        /// All five scalar members are required and are written even at zero. Only digeds can be
        /// absent.
        /// </summary>
        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private uint _dataid;
        [ProtoMember(2, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public uint dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }
        /// <summary>
        /// A ulong varint. Its meaning as a time or a count rests with the code that reads it,
        /// since nothing here converts it.
        /// </summary>
        private ulong _digtm;
        [ProtoMember(3, IsRequired = true, Name = @"digtm", DataFormat = DataFormat.TwosComplement)]
        public ulong digtm
        {
            get { return _digtm; }
            set { _digtm = value; }
        }
        private uint _remain_digtimes;
        [ProtoMember(4, IsRequired = true, Name = @"remain_digtimes", DataFormat = DataFormat.TwosComplement)]
        public uint remain_digtimes
        {
            get { return _remain_digtimes; }
            set { _remain_digtimes = value; }
        }
        private uint _dig_deep;
        [ProtoMember(5, IsRequired = true, Name = @"dig_deep", DataFormat = DataFormat.TwosComplement)]
        public uint dig_deep
        {
            get { return _dig_deep; }
            set { _dig_deep = value; }
        }
        /// <summary>
        /// A repeated uint with no IsPacked, so each element is written as its own tag-6 varint.
        /// For example, [3, 7] becomes two tag-6 entries. On reading, protobuf-net appends to this
        /// list, and an empty list writes nothing.
        /// </summary>
        private readonly List<uint> _digeds = new List<uint>();
        [ProtoMember(6, Name = @"digeds", DataFormat = DataFormat.TwosComplement)]
        public List<uint> digeds
        {
            get { return _digeds; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"msg_BossPoint")]
    public class msg_BossPoint : IExtensible
    {
        private ulong _dataid;
        [ProtoMember(1, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public ulong dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }
        /// <summary>
        /// Optional with a DefaultValue of 0. protobuf-net skips writing it when it is 0, and a
        /// reader that finds no tag 2 keeps the initializer's 0, so "absent" and "0" cannot be told
        /// apart. A value of 1 is written as tag 2.
        /// </summary>
        private uint _is_view = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"is_view", DataFormat = DataFormat.TwosComplement)]
        public uint is_view
        {
            get { return _is_view; }
            set { _is_view = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"msg_PvpPoint")]
    public class msg_PvpPoint : IExtensible
    {
        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// Unlike the optional is_view in msg_BossPoint, this one is required, so a value of 0 is
        /// still written under tag 2.
        /// </summary>
        private uint _is_view;
        [ProtoMember(2, IsRequired = true, Name = @"is_view", DataFormat = DataFormat.TwosComplement)]
        public uint is_view
        {
            get { return _is_view; }
            set { _is_view = value; }
        }
        /// <summary>
        /// Repeated unsigned varints under tag 3, written one tag per element and appended to this
        /// instance when read. The readonly field means callers edit the list rather than assign a
        /// new one.
        /// </summary>
        private readonly List<uint> _reward = new List<uint>();
        [ProtoMember(3, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
        public List<uint> reward
        {
            get { return _reward; }
        }

        private uint _map_log_id;
        [ProtoMember(4, IsRequired = true, Name = @"map_log_id", DataFormat = DataFormat.TwosComplement)]
        public uint map_log_id
        {
            get { return _map_log_id; }
            set { _map_log_id = value; }
        }
        /// <summary>
        /// A required ulong. A value of 0 is still encoded as one byte plus its tag.
        /// </summary>
        private ulong _last_refresh_time;
        [ProtoMember(5, IsRequired = true, Name = @"last_refresh_time", DataFormat = DataFormat.TwosComplement)]
        public ulong last_refresh_time
        {
            get { return _last_refresh_time; }
            set { _last_refresh_time = value; }
        }
        /// <summary>
        /// msg_PlayerInfo is written as a length-delimited sub-message under tag 6. The backing
        /// field starts null, so a newly constructed msg_PvpPoint has no enemy_info until one is
        /// assigned or read from the wire.
        /// </summary>
        private msg_PlayerInfo _enemy_info;
        [ProtoMember(6, IsRequired = true, Name = @"enemy_info", DataFormat = DataFormat.Default)]
        public msg_PlayerInfo enemy_info
        {
            get { return _enemy_info; }
            set { _enemy_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //资源点
    [Serializable, ProtoContract(Name = @"msg_ResPoint")]
    public class msg_ResPoint : IExtensible
    {
        /// <summary>What own_type says of a resource point: 1 the player's own (OWNER_TYPE.RESOURCES); 4 is held by the guards.</summary>
        [ProtoContract(Name = @"owntype")]
        public enum owntype
        {
            /// <summary>
            /// The ProtoEnum name is what protobuf-net uses when it describes this enum. own_type
            /// below is a plain int, so this enum places no limit on what that property holds.
            /// </summary>
            [ProtoEnum(Name = @"player")]
            player = 1
        }

        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// Declared as int rather than owntype, so any value round-trips unchanged, including
        /// values the enum has no member for. To test it, compare with (int)owntype.player.
        /// </summary>
        private int _own_type;
        [ProtoMember(2, IsRequired = true, Name = @"own_type", DataFormat = DataFormat.TwosComplement)]
        public int own_type
        {
            get { return _own_type; }
            set { _own_type = value; }
        }
        private ulong _dataid;
        [ProtoMember(3, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public ulong dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }
        /// <summary>
        /// A required uint. Whatever unit it stands in is decided by its users, since nothing here
        /// converts it.
        /// </summary>
        private uint _levelTM;
        [ProtoMember(4, IsRequired = true, Name = @"levelTM", DataFormat = DataFormat.TwosComplement)]
        public uint levelTM
        {
            get { return _levelTM; }
            set { _levelTM = value; }
        }
        private uint _speed;
        [ProtoMember(5, IsRequired = true, Name = @"speed", DataFormat = DataFormat.TwosComplement)]
        public uint speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// A required uint varint under tag 6. This class does not check its range.
        /// </summary>
        private uint _near_enemy;
        [ProtoMember(6, IsRequired = true, Name = @"near_enemy", DataFormat = DataFormat.TwosComplement)]
        public uint near_enemy
        {
            get { return _near_enemy; }
            set { _near_enemy = value; }
        }
        /// <summary>
        /// Same optional pattern as msg_BossPoint.is_view: 0 is left off the wire, and a missing
        /// tag 7 reads back as 0.
        /// </summary>
        private uint _is_view = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(7, IsRequired = false, Name = @"is_view", DataFormat = DataFormat.TwosComplement)]
        public uint is_view
        {
            get { return _is_view; }
            set { _is_view = value; }
        }
        private uint _production;
        [ProtoMember(8, IsRequired = true, Name = @"production", DataFormat = DataFormat.TwosComplement)]
        public uint production
        {
            get { return _production; }
            set { _production = value; }
        }
        /// <summary>
        /// A uint, not the ulong used by digtm and the last_refresh_time fields, so it holds at
        /// most 4294967295.
        /// </summary>
        private uint _collect_tm;
        [ProtoMember(9, IsRequired = true, Name = @"collect_tm", DataFormat = DataFormat.TwosComplement)]
        public uint collect_tm
        {
            get { return _collect_tm; }
            set { _collect_tm = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //活动点
    [Serializable, ProtoContract(Name = @"msg_ActPoint")]
    public class msg_ActPoint : IExtensible
    {
        /// <summary>
        /// All three members are required. param_1 and param_2 are opaque to this class, and their
        /// meaning rests with the code that fills and reads them.
        /// </summary>
        private ulong _dataid;
        [ProtoMember(1, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public ulong dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }
        private uint _param_1;
        [ProtoMember(2, IsRequired = true, Name = @"param_1", DataFormat = DataFormat.TwosComplement)]
        public uint param_1
        {
            get { return _param_1; }
            set { _param_1 = value; }
        }
        private uint _param_2;
        [ProtoMember(3, IsRequired = true, Name = @"param_2", DataFormat = DataFormat.TwosComplement)]
        public uint param_2
        {
            get { return _param_2; }
            set { _param_2 = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //掠夺点
    [Serializable, ProtoContract(Name = @"msg_RobPoint")]
    public class msg_RobPoint : IExtensible
    {
        /// <summary>What own_type says a rob point is: 2 a resource point, 3 a monster point, 5 the capital.</summary>
        [ProtoContract(Name = @"owntype")]
        public enum owntype
        {
            /// <summary>
            /// Only the values 2, 3 and 5 have members. As in msg_ResPoint, own_type is an int, so
            /// other values still pass through.
            /// </summary>
            [ProtoEnum(Name = @"res")]
            res = 2,
            [ProtoEnum(Name = @"mine")]
            mine = 3,
            [ProtoEnum(Name = @"huangcheng")]
            huangcheng = 5
        }

        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// A plain int under tag 2. Cast an owntype member to int to compare, for example
        /// (int)owntype.res is 2.
        /// </summary>
        private int _own_type;
        [ProtoMember(2, IsRequired = true, Name = @"own_type", DataFormat = DataFormat.TwosComplement)]
        public int own_type
        {
            get { return _own_type; }
            set { _own_type = value; }
        }
        /// <summary>
        /// Optional with default 0. A robber level of 0 is not written, and a missing tag 3 reads
        /// back as 0.
        /// </summary>
        private int _robber_lev = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"robber_lev", DataFormat = DataFormat.TwosComplement)]
        public int robber_lev
        {
            get { return _robber_lev; }
            set { _robber_lev = value; }
        }
        /// <summary>
        /// Starts as an empty string, not null, and an empty value is not written because it equals
        /// the DefaultValue. A reader that finds no tag 4 therefore sees an empty string. A
        /// non-empty name is written as length-prefixed UTF-8.
        /// </summary>
        private string _robber_name = "";
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"robber_name", DataFormat = DataFormat.Default)]
        public string robber_name
        {
            get { return _robber_name; }
            set { _robber_name = value; }
        }
        /// <summary>
        /// Optional here, while the field with the same name in msg_PvpPoint is required. In this
        /// message a time of 0 is omitted from the encoded bytes.
        /// </summary>
        private ulong _last_refresh_time = default(ulong);
        [DefaultValue(default(ulong))]
        [ProtoMember(5, IsRequired = false, Name = @"last_refresh_time", DataFormat = DataFormat.TwosComplement)]
        public ulong last_refresh_time
        {
            get { return _last_refresh_time; }
            set { _last_refresh_time = value; }
        }
        private uint _is_view = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(6, IsRequired = false, Name = @"is_view", DataFormat = DataFormat.TwosComplement)]
        public uint is_view
        {
            get { return _is_view; }
            set { _is_view = value; }
        }
        /// <summary>
        /// Tag 7 holds repeated unsigned varints, appended into this readonly list on read. An
        /// empty list adds no bytes.
        /// </summary>
        private readonly List<uint> _reward = new List<uint>();
        [ProtoMember(7, Name = @"reward", DataFormat = DataFormat.TwosComplement)]
        public List<uint> reward
        {
            get { return _reward; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //防守点
    [Serializable, ProtoContract(Name = @"msg_DefensePoint")]
    public class msg_DefensePoint : IExtensible
    {
        /// <summary>
        /// pos and own_type are required signed ints, as in the other point messages. dataid is
        /// required, and is_view is optional.
        /// </summary>
        private int _pos;
        [ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private int _own_type;
        [ProtoMember(2, IsRequired = true, Name = @"own_type", DataFormat = DataFormat.TwosComplement)]
        public int own_type
        {
            get { return _own_type; }
            set { _own_type = value; }
        }
        /// <summary>
        /// A uint here, while msg_ResPoint and msg_BossPoint carry dataid as ulong, so values above
        /// uint.MaxValue cannot be stored in this message.
        /// </summary>
        private uint _dataid;
        [ProtoMember(3, IsRequired = true, Name = @"dataid", DataFormat = DataFormat.TwosComplement)]
        public uint dataid
        {
            get { return _dataid; }
            set { _dataid = value; }
        }
        /// <summary>
        /// Optional with default 0. It is omitted when it is 0 and reads back as 0 when tag 4 is
        /// absent.
        /// </summary>
        private uint _is_view = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name = @"is_view", DataFormat = DataFormat.TwosComplement)]
        public uint is_view
        {
            get { return _is_view; }
            set { _is_view = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //战斗指令相關
    [Serializable, ProtoContract(Name = @"msg_FightCommondPlaceArmy")]
    public class msg_FightCommondPlaceArmy : IExtensible
    {
        /// <summary>
        /// FixedSize writes the float as a four-byte fixed32 value, so time always costs five bytes
        /// with its one-byte tag, whatever its magnitude.
        /// </summary>
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// The capitalised property names here differ from the camelCase used in other command
        /// messages. Only tags 1 to 5 and their types matter on the wire.
        /// </summary>
        private int _HeroID;
        [ProtoMember(2, IsRequired = true, Name = @"HeroID", DataFormat = DataFormat.TwosComplement)]
        public int HeroID
        {
            get { return _HeroID; }
            set { _HeroID = value; }
        }
        /// <summary>
        /// The count is a signed int encoded as a varint. This class does not reject zero or
        /// negative counts.
        /// </summary>
        private int _SoldierCount;
        [ProtoMember(3, IsRequired = true, Name = @"SoldierCount", DataFormat = DataFormat.TwosComplement)]
        public int SoldierCount
        {
            get { return _SoldierCount; }
            set { _SoldierCount = value; }
        }
        private int _SoldierID;
        [ProtoMember(4, IsRequired = true, Name = @"SoldierID", DataFormat = DataFormat.TwosComplement)]
        public int SoldierID
        {
            get { return _SoldierID; }
            set { _SoldierID = value; }
        }
        private int _PlaceArmyAreaID;
        [ProtoMember(5, IsRequired = true, Name = @"PlaceArmyAreaID", DataFormat = DataFormat.TwosComplement)]
        public int PlaceArmyAreaID
        {
            get { return _PlaceArmyAreaID; }
            set { _PlaceArmyAreaID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// time and the three position floats are all fixed32. Without extension data, an encoded
    /// message is always 20 bytes: four one-byte tags plus four 4-byte values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandArmyMove")]
    public class msg_FightCommandArmyMove : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// pos_x, pos_y and pos_z are three separate floats rather than one vector type, so a
        /// caller splits a 3D position into them before sending.
        /// </summary>
        private float _pos_x;
        [ProtoMember(2, IsRequired = true, Name = @"pos_x", DataFormat = DataFormat.FixedSize)]
        public float pos_x
        {
            get { return _pos_x; }
            set { _pos_x = value; }
        }
        private float _pos_y;
        [ProtoMember(3, IsRequired = true, Name = @"pos_y", DataFormat = DataFormat.FixedSize)]
        public float pos_y
        {
            get { return _pos_y; }
            set { _pos_y = value; }
        }
        private float _pos_z;
        [ProtoMember(4, IsRequired = true, Name = @"pos_z", DataFormat = DataFormat.FixedSize)]
        public float pos_z
        {
            get { return _pos_z; }
            set { _pos_z = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four floats plus one varint int. With treasureID = 5 the message takes 5 + 2 + 15 = 22
    /// bytes, and a negative treasureID would add nine more bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandUseSkill")]
    public class msg_FightCommandUseSkill : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _treasureID;
        [ProtoMember(2, IsRequired = true, Name = @"treasureID", DataFormat = DataFormat.TwosComplement)]
        public int treasureID
        {
            get { return _treasureID; }
            set { _treasureID = value; }
        }
        private float _pos_x;
        [ProtoMember(3, IsRequired = true, Name = @"pos_x", DataFormat = DataFormat.FixedSize)]
        public float pos_x
        {
            get { return _pos_x; }
            set { _pos_x = value; }
        }
        private float _pos_y;
        [ProtoMember(4, IsRequired = true, Name = @"pos_y", DataFormat = DataFormat.FixedSize)]
        public float pos_y
        {
            get { return _pos_y; }
            set { _pos_y = value; }
        }
        private float _pos_z;
        [ProtoMember(5, IsRequired = true, Name = @"pos_z", DataFormat = DataFormat.FixedSize)]
        public float pos_z
        {
            get { return _pos_z; }
            set { _pos_z = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs the fixed32 time with one signed building id. Both are required, so an encoded message
    /// is never empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandBuildingDeath")]
    public class msg_FightCommandBuildingDeath : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _buildingID;
        [ProtoMember(2, IsRequired = true, Name = @"buildingID", DataFormat = DataFormat.TwosComplement)]
        public int buildingID
        {
            get { return _buildingID; }
            set { _buildingID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Identifies one unit by heroID plus soldierIndex, with armySide alongside. All four members
    /// are required and are written even when they are 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandPawnDeath")]
    public class msg_FightCommandPawnDeath : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _heroID;
        [ProtoMember(2, IsRequired = true, Name = @"heroID", DataFormat = DataFormat.TwosComplement)]
        public int heroID
        {
            get { return _heroID; }
            set { _heroID = value; }
        }
        private int _soldierIndex;
        [ProtoMember(3, IsRequired = true, Name = @"soldierIndex", DataFormat = DataFormat.TwosComplement)]
        public int soldierIndex
        {
            get { return _soldierIndex; }
            set { _soldierIndex = value; }
        }
        /// <summary>
        /// A signed int. This class gives no meaning to particular values and does not check them.
        /// </summary>
        private int _armySide;
        [ProtoMember(4, IsRequired = true, Name = @"armySide", DataFormat = DataFormat.TwosComplement)]
        public int armySide
        {
            get { return _armySide; }
            set { _armySide = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries the time plus a buildingID, with the same two-tag layout as
    /// msg_FightCommandBuildingDeath.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandLockBuildingTarget")]
    public class msg_FightCommandLockBuildingTarget : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _buildingID;
        [ProtoMember(2, IsRequired = true, Name = @"buildingID", DataFormat = DataFormat.TwosComplement)]
        public int buildingID
        {
            get { return _buildingID; }
            set { _buildingID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same two-field shape as msg_FightCommandLockBuildingTarget, but tag 2 holds a heroID.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandLockHeroTarget")]
    public class msg_FightCommandLockHeroTarget : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _heroID;
        [ProtoMember(2, IsRequired = true, Name = @"heroID", DataFormat = DataFormat.TwosComplement)]
        public int heroID
        {
            get { return _heroID; }
            set { _heroID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Extends the hero lock with soldierIndex under tag 3, matching how msg_FightCommandPawnDeath
    /// names one unit by hero and index.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_FightCommandLockSoldierTarget")]
    public class msg_FightCommandLockSoldierTarget : IExtensible
    {
        private float _time;
        [ProtoMember(1, IsRequired = true, Name = @"time", DataFormat = DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }
        private int _heroID;
        [ProtoMember(2, IsRequired = true, Name = @"heroID", DataFormat = DataFormat.TwosComplement)]
        public int heroID
        {
            get { return _heroID; }
            set { _heroID = value; }
        }
        private int _soldierIndex;
        [ProtoMember(3, IsRequired = true, Name = @"soldierIndex", DataFormat = DataFormat.TwosComplement)]
        public int soldierIndex
        {
            get { return _soldierIndex; }
            set { _soldierIndex = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
