// Stand-in for the Unity engine: Camera. Nothing is drawn; its projection between the world, the viewport and the
// 1280x720 screen is plain math from its transform, field of view and aspect.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera tagged "MainCamera" on an active object, as Unity answers.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                }
                return null;
            }
        }

        /// <summary>Half the view's width and height at the given distance.</summary>
        Vector2 HalfExtent(float distance)
        {
            float halfHeight = distance * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        Vector3 ToLocal(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = ToLocal(position);
            Vector2 half = HalfExtent(p.z);
            float x = half.x == 0f ? 0f : p.x / half.x;
            float y = half.y == 0f ? 0f : p.y / half.y;
            return new Vector3(x * 0.5f + 0.5f, y * 0.5f + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }
    }
}
