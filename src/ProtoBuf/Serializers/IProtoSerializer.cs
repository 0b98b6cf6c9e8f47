/*
 * Contract for serializing one ExpectedType: Write sends a value to a ProtoWriter, and Read takes
 * a value plus a ProtoReader and returns an object.
 */
using System;
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
    internal interface IProtoSerializer
    {
        // The .NET type of the object
        System.Type ExpectedType { get; }

        void Write(object value, ProtoWriter dest);

        object Read(object value, ProtoReader source);

        bool RequiresOldValue { get; }

        bool ReturnsValue { get; }
    }
}
