// Stand-in for the Unity engine: colliders, each the box it spans in the world, which Physics' rays test.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>The world box's center and size: the object's own scale about its position.</summary>
        protected virtual void Box(out Vector3 center, out Vector3 size)
        {
            center = transform.position;
            size = transform.lossyScale;
        }

        /// <summary>Whether the ray enters the box, and how far along it (the slab test).</summary>
        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 center, size;
            Box(out center, out size);
            float near = 0f, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                float min = center[axis] - Mathf.Abs(size[axis]) / 2f, max = center[axis] + Mathf.Abs(size[axis]) / 2f;
                if (Mathf.Abs(direction) < 1e-6f)
                {
                    if (origin < min || origin > max)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        protected override void Box(out Vector3 worldCenter, out Vector3 worldSize)
        {
            // Unlike Unity's BoxCollider, this box ignores the object's rotation and stays aligned
            // to the world axes.
            worldCenter = transform.position + Vector3.Scale(center, transform.lossyScale);
            worldSize = Vector3.Scale(size, transform.lossyScale);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        protected override void Box(out Vector3 worldCenter, out Vector3 worldSize)
        {
            worldCenter = transform.position + Vector3.Scale(center, transform.lossyScale);
            // Unlike Unity, the capsule is tested as the axis-aligned box around it.
            worldSize = Vector3.Scale(new Vector3(radius * 2f, height, radius * 2f), transform.lossyScale);
        }
    }

    /// <summary>
    /// Unlike Unity, which tests the mesh itself, this hits as the object's scale-sized box.
    /// </summary>
    public class MeshCollider : Collider
    {
    }
}
