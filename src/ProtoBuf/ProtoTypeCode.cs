using System;

namespace ProtoBuf
{
    /// <summary>
    /// Internal, unsupported (and in .NET 3.5 terms incomplete) mirror of
    /// System.TypeCode. Provided to minimise API changes.
    /// </summary>
    internal enum ProtoTypeCode
    {
        /// <summary>
        /// Values 0 to 18 equal the System.TypeCode numbers, so a TypeCode casts straight across; 2
        /// and 17 have no member here.
        /// </summary>
        Empty = 0,
        Unknown = 1,
        Boolean = 3,
        Char = 4,
        SByte = 5,
        Byte = 6,
        Int16 = 7,
        UInt16 = 8,
        Int32 = 9,
        UInt32 = 10,
        Int64 = 11,
        UInt64 = 12,
        Single = 13,
        Double = 14,
        Decimal = 15,
        DateTime = 16,
        String = 18,

        /// <summary>
        /// Types with no System.TypeCode counterpart start at 100, clear of that range.
        /// </summary>
        TimeSpan = 100,
        ByteArray = 101,
        Guid = 102,
        Uri = 103,
        Type = 104
    }
}
