/*
 * Extends IProtoSerializer with checks for callbacks by TypeModel.CallbackType, instance creation
 * from a ProtoReader, and running callbacks with a SerializationContext.
 */
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(TypeModel.CallbackType callbackType);

        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);

        void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
    }
}
