/*
 * Gives access to an IProtoSerializer through the read-only Serializer property.
 */
namespace ProtoBuf.Serializers
{
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
