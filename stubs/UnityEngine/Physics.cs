// Stand-in for the Unity engine: Physics and RaycastHit. A ray hits the enabled colliders of active objects, each taken
// as the box it spans in the world (a BoxCollider its center and size, a capsule its radius and height, any other
// collider the object's scale), rotation left aside; the hits come nearest first.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            RaycastHit[] hits = RaycastAll(ray);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    float distance;
                    if (collider.enabled && collider.Hit(ray, out distance))
                        hits.Add(new RaycastHit { point = ray.origin + ray.direction * distance, normal = -ray.direction, distance = distance, collider = collider });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
