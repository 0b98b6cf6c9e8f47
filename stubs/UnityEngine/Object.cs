// Stand-in for the Unity engine: Object, the base of every engine object (name, Instantiate, Destroy, null test).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId = 1;

        string mName = "";
        readonly int mId = sNextId++;
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public int GetInstanceID() { return mId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return mId; }

        /// <summary>True for a null reference and for an object that has been destroyed, as Unity answers.</summary>
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>Copy of an asset (a material, a sprite...); GameObjects and components are copied by the cloner.</summary>
        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original)
        {
            return ObjectCloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ObjectCloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            EngineHost.ScheduleDestroy(obj, Time.time + t);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }


        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = ObjectCloner.TransformOf(target);
            if (t != null)
                t.root.gameObject.mKeepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Every component of the given type on an active object of the scene (and the objects themselves when asked for GameObject).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    result.Add(go);
                foreach (Component c in go.mComponents)
                {
                    if (type.IsInstanceOfType(c))
                        result.Add(c);
                }
            }
            return result.ToArray();
        }
    }
}
