/*
 * Wraps a string serializer so that Uri values are stored as text. Write passes the Uri's
 * AbsoluteUri string to the tail. Read takes a string from the tail and turns an empty one into
 * null and any other into a new Uri.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;

namespace ProtoBuf.Serializers {

    internal sealed class UriDecorator : ProtoDecoratorBase
    {
        public UriDecorator(TypeModel model, IProtoSerializer tail) : base(tail) {}
        
        private static readonly Type expectedType = typeof(Uri);
        public override Type ExpectedType { get {return expectedType; }}
        public override bool RequiresOldValue{get { return false; }}
		public override bool ReturnsValue {get { return true; }}

        public override void Write(object value, ProtoWriter dest)
        {
            Tail.Write(((Uri)value).AbsoluteUri, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            return s.Length == 0 ? null : new Uri(s);
        }

    }
}
