// Stand-in for the Unity engine: GameObject, a named object in the scene that carries components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        /// <summary>True for a prefab held as an asset (from Resources): not in the scene, no life cycle.</summary>
        internal bool mIsAsset;
        internal bool mKeepOnLoad;
        /// <summary>Set while the object's scripts are being destroyed.</summary>
        internal bool mDying;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            mIsAsset = isAsset;
            mTransform = new Transform();
            Attach(mTransform);
            EngineHost.Register(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Old engine name of activeSelf.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        /// <summary>In the scene (not a prefab asset) and active: its components get the life cycle calls.</summary>
        internal bool IsLive { get { return !mDestroyed && !mTransform.root.gameObject.mIsAsset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
                return;
            mActiveSelf = value;
            EngineHost.RefreshTree(this);
        }

        public bool CompareTag(string value) { return tag == value; }

        // ---- components ----

        internal void Attach(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentQuiet(componentType);
            EngineHost.RefreshTree(this);
            return c;
        }

        /// <summary>Adds the component without the life cycle calls (the caller refreshes the tree afterwards).</summary>
        internal Component AddComponentQuiet(Type componentType)
        {
            if (componentType == typeof(Transform))
                return mTransform;
            if (componentType == typeof(RectTransform) || NeedsRectTransform(componentType))
            {
                RectTransform rt = ToRectTransform();
                if (componentType == typeof(RectTransform))
                    return rt;
            }
            foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(need.m_Type0) == null)
                    AddComponentQuiet(need.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            return c;
        }

        /// <summary>UI components live on a RectTransform, as Unity requires.</summary>
        static bool NeedsRectTransform(Type type)
        {
            return type.Namespace == "UnityEngine.UI" || type.Name == "Canvas" || type.Name == "CanvasRenderer";
        }

        /// <summary>Replaces the plain Transform by a RectTransform that keeps its place, values and children.</summary>
        internal RectTransform ToRectTransform()
        {
            RectTransform rt = mTransform as RectTransform;
            if (rt != null)
                return rt;
            Transform old = mTransform;
            rt = new RectTransform();
            rt.mGameObject = this;
            rt.TakeOver(old);
            mComponents[mComponents.IndexOf(old)] = rt;
            mTransform = rt;
            return rt;
        }

        internal void RemoveComponent(Component c) { mComponents.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c) && !c.mDestroyed)
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            CollectOwn(result);
            return result.ToArray();
        }

        void CollectOwn<T>(List<T> into)
        {
            foreach (Component c in mComponents)
            {
                if (c is T && !c.mDestroyed)
                    into.Add((T)(object)c);
            }
        }

        /// <summary>The first such component on this object or a parent, active objects only.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>The components of this object and its descendants, depth first, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> result = new List<T>();
            CollectInChildren(result);
            return result.ToArray();
        }

        void CollectInChildren<T>(List<T> into)
        {
            if (!activeInHierarchy)
                return;
            CollectOwn(into);
            foreach (Transform child in mTransform.mChildren.ToArray())
                child.gameObject.CollectInChildren(into);
        }

        // ---- finding ----

        /// <summary>An active object by name, or by path from a root object ("a/b/c").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in EngineHost.AllObjects())
                {
                    if (root.name != rootName)
                        continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }
}
