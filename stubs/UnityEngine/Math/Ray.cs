// Stand-in for the Unity engine: Ray, a half-line from an origin along a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 mOrigin;
        private Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            mOrigin = origin;
            mDirection = direction.normalized;
        }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

        public override string ToString()
        {
            return string.Format("Origin: {0}, Dir: {1}", mOrigin, mDirection);
        }
    }
}
