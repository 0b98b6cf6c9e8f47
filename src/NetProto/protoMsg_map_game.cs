/*
 * Defines protobuf-net message contracts for map actions: resource level-up, speed-up and
 * collection, resource speed changes, PVP switching, point and battle-log pushes, and defense
 * info. Each class only holds data. Callers set its properties or fill its lists, and the ProtoBuf
 * serializer uses the ProtoMember tags to write or rebuild it, so the tag numbers, not property
 * order or names, define the wire layout. Every c2g request carries guid, and all but
 * msg_c2g_map_res_collect_once also carry pos. Every g2c message carries guid and
 * server_timestamps, and all but msg_g2c_map_res_speed_change add a nested status enum as result.
 * Instances share no state, and each keeps unknown wire fields in its own extension object so they
 * survive a re-serialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;
using NetProto;

namespace NetProto
{
    /// <summary>
    /// Reply keyed by guid and pos that reports result, user_level, money, money_bound and an
    /// optional res_info. Its tags and field types match msg_g2c_map_res_speed_levelup field for
    /// field, so the bytes of one parse as the other; only the status names for 3 and 4 differ.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_res_levelup_completed")]
    public class msg_g2c_map_res_levelup_completed : IExtensible
    {
        /// <summary>
        /// Result codes travel as their integer value under tag 4, not as names, so renumbering a
        /// member changes what the other side reads even if the names stay the same.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            /// <summary>
            /// Zero is also the default of _result, so a reply built without ever setting result is
            /// sent and read as success.
            /// </summary>
            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            /// <summary>Name the callers use for success.</summary>
            err_no = success,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,

            [ProtoEnum(Name = @"err_not_find", Value = 2)]
            err_not_find = 2,

            [ProtoEnum(Name = @"err_not_during_lv", Value = 3)]
            err_not_during_lv = 3,

            [ProtoEnum(Name = @"err_not_reach", Value = 4)]
            err_not_reach = 4
        }

        /// <summary>
        /// Fields back the properties one to one; the properties add no checks, so any value,
        /// including 0, is stored and sent as given.
        /// </summary>
        private ulong _guid;
        private ulong _server_timestamps;
        private uint _pos;
        private status _result;
        private uint _user_level;
        /// <summary>
        /// Stays null unless a caller assigns it or the incoming bytes contain tag 7.
        /// </summary>
        private msg_ResPoint _res_info = null;
        /// <summary>
        /// Readonly and created with the object, so money is never null. The serializer appends
        /// decoded entries to it, and callers must do the same with Add because the property has no
        /// setter.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        private readonly List<int> _money_bound = new List<int>();
        /// <summary>
        /// Holds any fields that arrive with tags this class does not declare; it starts null and
        /// is only created when GetExtensionObject is asked to create it.
        /// </summary>
        private IExtension extensionObject;

        public msg_g2c_map_res_levelup_completed() { }

        /// <summary>
        /// Explicit IExtensible member that protobuf-net calls. With createIfMissing false it
        /// returns the stored object or null without allocating; with true it creates one and keeps
        /// it in extensionObject.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// IsRequired true makes the serializer write this tag even when the value is 0.
        /// TwosComplement means a plain varint, so a large guid can take up to 10 bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// pos is uint here but int in the collect, speed_change, PVP and defense messages. For
        /// values from 0 up, both types encode to the same varint bytes; for example, 5 is the
        /// single byte 0x05.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// The enum is written as its varint number; for example, err_not_reach goes out as the
        /// value 4 under tag 4.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Repeated field without IsPacked, so each element is written as its own tag 5 entry. An
        /// empty list writes nothing, and the receiver then sees an empty list, not null.
        /// </summary>
        [ProtoMember(5, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Tag 6 even though it comes after money in the source. The serializer works by tag, so
        /// moving this property in the class does not change the bytes.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"user_level", DataFormat = DataFormat.TwosComplement)]
        public uint user_level
        {
            get { return _user_level; }
            set { _user_level = value; }
        }
        /// <summary>
        /// DefaultValue(null) with IsRequired false means a null res_info is skipped when writing,
        /// and a missing one reads back as null, so readers must check it before use.
        /// </summary>
        [DefaultValue(null), ProtoMember(7, IsRequired = false, Name = @"res_info", DataFormat = DataFormat.Default)]
        public msg_ResPoint res_info
        {
            get { return _res_info; }
            set { _res_info = value; }
        }
        /// <summary>
        /// Signed list, unlike money. A negative entry such as -1 takes 10 bytes because
        /// TwosComplement does not zigzag-encode it.
        /// </summary>
        [ProtoMember(8, Name = @"money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get { return _money_bound; }
        }

    }
}

namespace NetProto
{
    /// <summary>
    /// Request carrying guid and a uint pos. Both are required tags, so 0 is still written for
    /// either when unset.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_c2g_map_res_speed_levelup")]
    public class msg_c2g_map_res_speed_levelup : IExtensible
    {
        private ulong _guid;
        private uint _pos;
        private IExtension extensionObject;

        /// <summary>
        /// protobuf-net needs a parameterless constructor to create the instance before it fills
        /// the fields from the bytes.
        /// </summary>
        public msg_c2g_map_res_speed_levelup() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Reply with the same eight-tag layout as msg_g2c_map_res_levelup_completed. Its status values
    /// 3 and 4 carry different names: err_not_during_lev and err_cost_res.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_res_speed_levelup")]
    public class msg_g2c_map_res_speed_levelup : IExtensible
    {
        /// <summary>
        /// Unlike the status enum in msg_g2c_map_res_levelup_completed, this one has no alias for
        /// success, so callers compare against success directly.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,

            [ProtoEnum(Name = @"err_not_find", Value = 2)]
            err_not_find = 2,

            [ProtoEnum(Name = @"err_not_during_lev", Value = 3)]
            err_not_during_lev = 3,

            [ProtoEnum(Name = @"err_cost_res", Value = 4)]
            err_cost_res = 4,

        }

        private ulong _guid;
        private ulong _server_timestamps;
        private uint _pos;
        private status _result;
        private uint _user_level;
        /// <summary>
        /// Null until assigned or received. While null, tag 7 is left out of the output.
        /// </summary>
        private msg_ResPoint _res_info = null;
        /// <summary>
        /// Created with the object and never replaced. Deserializing into an existing instance adds
        /// to what is already in the list, so reusing one instance keeps the old entries unless the
        /// caller clears it.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        private readonly List<int> _money_bound = new List<int>();
        private IExtension extensionObject;

        public msg_g2c_map_res_speed_levelup() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(5, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"user_level", DataFormat = DataFormat.TwosComplement)]
        public uint user_level
        {
            get { return _user_level; }
            set { _user_level = value; }
        }
        /// <summary>
        /// DefaultValue and ProtoMember sit on separate lines here, but they act exactly as when
        /// combined: a null res_info is not written.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(7, IsRequired = false, Name = @"res_info", DataFormat = DataFormat.Default)]
        public msg_ResPoint res_info
        {
            get { return _res_info; }
            set { _res_info = value; }
        }
        /// <summary>
        /// Negative values are allowed by the int type, and each one costs 10 bytes on the wire.
        /// </summary>
        [ProtoMember(8, Name = @"money_bound", DataFormat = DataFormat.TwosComplement)]
        public List<int> money_bound
        {
            get { return _money_bound; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// The only request here with guid alone and no pos.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_c2g_map_res_collect_once")]
    public class msg_c2g_map_res_collect_once : IExtensible
    {
        private ulong _guid;
        private IExtension extensionObject;

        public msg_c2g_map_res_collect_once() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Reply with four tags. Tag 3 holds result here but pos in the level-up replies, and money is
    /// tag 4, not 5, so its bytes do not line up with those classes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_res_collect_once")]
    public class msg_g2c_map_res_collect_once : IExtensible
    {
        /// <summary>
        /// Only two outcomes; any other number read into result is outside the declared members.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            /// <summary>
            /// As the default of _result, success is what an unset result sends.
            /// </summary>
            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            /// <summary>Name the callers use for success.</summary>
            result_success = success,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1
        }

        private ulong _guid;
        private ulong _server_timestamps;
        private status _result;
        /// <summary>
        /// Never null; an empty list writes no tag 4 at all.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        private IExtension extensionObject;

        public msg_g2c_map_res_collect_once() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// pos is int here, so a negative pos is allowed by the type and takes 10 bytes as a varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_c2g_map_res_collect")]
    public class msg_c2g_map_res_collect : IExtensible
    {
        private ulong _guid;
        private int _pos;
        private IExtension extensionObject;

        public msg_c2g_map_res_collect() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Reply that repeats pos at tag 5 and adds a full outcome to the status codes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_res_collect")]
    public class msg_g2c_map_res_collect : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,

            /// <summary>
            /// full is this reply's only outcome beyond success and fail.
            /// </summary>
            [ProtoEnum(Name = @"full", Value = 2)]
            full = 2,

        }

        private ulong _guid;
        private ulong _server_timestamps;
        private status _result;
        /// <summary>
        /// Declared before _money but written as tag 5, after money at tag 4, because the
        /// serializer orders by tag.
        /// </summary>
        private int _pos;
        private readonly List<uint> _money = new List<uint>();
        private IExtension extensionObject;

        public msg_g2c_map_res_collect() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(4, Name = @"money", DataFormat = DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Required, so pos is written even when it is 0.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
    }
}

// 资源
namespace NetProto
{
    /// <summary>
    /// Push with no result field. All six tags are required, so every value, zeros included, is
    /// always written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_res_speed_change")]
    public class msg_g2c_map_res_speed_change : IExtensible
    {
        private ulong _guid;
        private ulong _server_timestamps;
        private int _pos;
        private uint _speed;
        private uint _production;
        private uint _near_enemy;
        private IExtension extensionObject;

        public msg_g2c_map_res_speed_change() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// speed, production and near_enemy are unsigned, so negative numbers cannot be stored in
        /// them; they encode as short varints when small.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"speed", DataFormat = DataFormat.TwosComplement)]
        public uint speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"production", DataFormat = DataFormat.TwosComplement)]
        public uint production
        {
            get { return _production; }
            set { _production = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"near_enemy", DataFormat = DataFormat.TwosComplement)]
        public uint near_enemy
        {
            get { return _near_enemy; }
            set { _near_enemy = value; }
        }
    }
}

// PVP
namespace NetProto
{
    /// <summary>
    /// Request carrying guid and an int pos; both are always written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_c2g_map_fight_change_pvp")]
    public class msg_c2g_map_fight_change_pvp : IExtensible
    {
        private ulong _guid;
        private int _pos;
        private IExtension extensionObject;

        public msg_c2g_map_fight_change_pvp() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Reply whose result can be err_not_find, err_not_pvp or err_time_not_reach besides success
    /// and fail, with an optional enemy_info.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_fight_change_pvp")]
    public class msg_g2c_map_fight_change_pvp : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {

            /// <summary>
            /// Zero, and therefore also what result holds when it is never set.
            /// </summary>
            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            /// <summary>Name the callers use for success.</summary>
            ok = success,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,

            [ProtoEnum(Name = @"err_not_find", Value = 2)]
            err_not_find = 2,

            [ProtoEnum(Name = @"err_not_pvp", Value = 3)]
            err_not_pvp = 3,

            [ProtoEnum(Name = @"err_time_not_reach", Value = 4)]
            err_time_not_reach = 4
        }

        private ulong _guid;
        private ulong _server_timestamps;
        private int _pos;
        private status _result;
        /// <summary>
        /// Null until set; a null value means tag 5 is not written.
        /// </summary>
        private msg_PlayerInfo _enemy_info = null;
        private IExtension extensionObject;

        public msg_g2c_map_fight_change_pvp() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Attribute order does not matter. The contract does not tie enemy_info to result, so a
        /// missing enemy_info reads back as null and must be checked even on success.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"enemy_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public msg_PlayerInfo enemy_info
        {
            get { return _enemy_info; }
            set { _enemy_info = value; }
        }
    }
}

// 地点信息
namespace NetProto
{
    /// <summary>
    /// Push carrying up to six optional point objects under tags 4 to 9. Any mix of them may be
    /// null, and only the non-null ones are written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_point_push")]
    public class msg_g2c_map_point_push : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1
        }

        /// <summary>
        /// guid, server_timestamps and result are the only fields always sent; the point fields
        /// below are all optional.
        /// </summary>
        private ulong _guid;
        private ulong _server_timestamps;
        private status _result;
        private msg_BoxPoint _BoxPoint = null;
        private msg_DigPoint _DigPoint = null;
        private msg_PvpPoint _PvpPoint = null;
        private msg_ActPoint _ActPoint = null;
        private msg_DefensePoint _DefensePoint = null;
        /// <summary>
        /// Same type as _ActPoint; only the tag, 9 for this field and 7 for ActPoint, tells a
        /// receiver which of the two it got.
        /// </summary>
        private msg_ActPoint _DelActPoint = null;
        private IExtension extensionObject;

        public msg_g2c_map_point_push() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Readers should test each point field for null separately; a push may fill one and leave
        /// the others out.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"BoxPoint", DataFormat = DataFormat.Default)]
        public msg_BoxPoint BoxPoint
        {
            get { return _BoxPoint; }
            set { _BoxPoint = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name = @"DigPoint", DataFormat = DataFormat.Default)]
        public msg_DigPoint DigPoint
        {
            get { return _DigPoint; }
            set { _DigPoint = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(6, IsRequired = false, Name = @"PvpPoint", DataFormat = DataFormat.Default)]
        public msg_PvpPoint PvpPoint
        {
            get { return _PvpPoint; }
            set { _PvpPoint = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(7, IsRequired = false, Name = @"ActPoint", DataFormat = DataFormat.Default)]
        public msg_ActPoint ActPoint
        {
            get { return _ActPoint; }
            set { _ActPoint = value; }
        }
        [DefaultValue(null)]
        [ProtoMember(8, IsRequired = false, Name = @"DefensePoint", DataFormat = DataFormat.Default)]
        public msg_DefensePoint DefensePoint
        {
            get { return _DefensePoint; }
            set { _DefensePoint = value; }
        }
        /// <summary>
        /// Holds a msg_ActPoint exactly like ActPoint, but under tag 9, so mixing up the two
        /// properties sends the object in the other field.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(9, IsRequired = false, Name = @"DelActPoint", DataFormat = DataFormat.Default)]
        public msg_ActPoint DelActPoint
        {
            get { return _DelActPoint; }
            set { _DelActPoint = value; }
        }
    }
}

// 战报
namespace NetProto
{
    /// <summary>
    /// Push with a result and an optional log payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_log_push")]
    public class msg_g2c_map_log_push : IExtensible
    {
        /// <summary>
        /// The value 1 member here is named failed, not fail as in the other status enums, so code
        /// written against fail does not compile with this type.
        /// </summary>
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            /// <summary>Name the callers use for success.</summary>
            OK = success,

            [ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }

        private ulong _guid;
        private ulong _server_timestamps;
        private status _result;
        /// <summary>
        /// Null until set or received; nothing goes out for tag 4 while it is null.
        /// </summary>
        private msg_LogInfos _log = null;
        private IExtension extensionObject;

        public msg_g2c_map_log_push() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The blank line before the property does not detach these attributes; both still apply to
        /// log.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"log", DataFormat = DataFormat.Default)]

        public msg_LogInfos log
        {
            get { return _log; }
            set { _log = value; }
        }
    }
}

// 城防建筑信息
namespace NetProto
{
    /// <summary>
    /// Request carrying guid and an int pos, both always written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_c2g_map_defense_logon")]
    public class msg_c2g_map_defense_logon : IExtensible
    {
        private ulong _guid;
        private int _pos;
        private IExtension extensionObject;

        public msg_c2g_map_defense_logon() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Reply that returns two lists of defense data for pos along with a result.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_g2c_map_defense_logon")]
    public class msg_g2c_map_defense_logon : IExtensible
    {
        [ProtoContract(Name = @"status")]
        public enum status
        {

            [ProtoEnum(Name = @"success", Value = 0)]
            success = 0,

            [ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,

            /// <summary>
            /// err_not_own is this reply's only outcome beyond success and fail.
            /// </summary>
            [ProtoEnum(Name = @"err_not_own", Value = 2)]
            err_not_own = 2
        }

        private ulong _guid;
        private ulong _server_timestamps;
        private int _pos;
        private status _result;
        /// <summary>
        /// Each element is a nested message written as its own length-prefixed tag 5 entry; the
        /// list is created here and never null.
        /// </summary>
        private readonly List<msg_PlayerBuildingInfo> _buildingInfo = new List<msg_PlayerBuildingInfo>();
        /// <summary>
        /// Same rules as _buildingInfo, under tag 6; the two lists are independent and may have
        /// different lengths.
        /// </summary>
        private readonly List<msg_PlayerTrapTotem> _traptotemInfo = new List<msg_PlayerTrapTotem>();
        private IExtension extensionObject;

        public msg_g2c_map_defense_logon() { }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// No setter: a receiver gets the list filled by the serializer, and a sender adds entries
        /// before serializing.
        /// </summary>
        [ProtoMember(5, Name = @"buildingInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        /// <summary>
        /// An empty list writes nothing and reads back as an empty list.
        /// </summary>
        [ProtoMember(6, Name = @"traptotemInfo", DataFormat = DataFormat.Default)]
        public List<msg_PlayerTrapTotem> traptotemInfo
        {
            get { return _traptotemInfo; }
        }

    }
}
