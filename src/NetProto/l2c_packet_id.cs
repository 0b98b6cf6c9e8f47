/*
 * Gives two packet types the IDs 1100 and 1101, with matching ProtoEnum names; each takes a
 * two-byte protobuf varint.
 */
using ProtoBuf;
using QUARANIA;
namespace NetProto
{
    [ProtoContract(Name=@"l2c_packet_id")]
    public enum l2c_packet_id
    {
        
        [ProtoEnum(Name=@"packet_l2c_login", Value=1100)]
        packet_l2c_login = 1100,
        
        [ProtoEnum(Name=@"packet_l2c_notice", Value=1101)]
        packet_l2c_notice = 1101
    }
}
