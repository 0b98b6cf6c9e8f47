// Stand-in for the Unity engine: fills a scene or prefab component's serialized references with placeholder objects,
// standing for the references that Unity's scene and prefab files would hold.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneWiring
    {
        /// <summary>Shared assets by type: a field of that type refers to the asset (as a scene refers to an atlas)
        /// rather than to a placeholder of its own. Set by the host through EngineHost.ShareAsset.</summary>
        internal static Dictionary<Type, Func<Object>> sShared = new Dictionary<Type, Func<Object>>();

        /// <summary>Each serialized field still null: GameObject / component -> placeholder child named after the field
        /// (wired in turn, down to depth levels), array / List of those -> empty, string -> "".</summary>
        public static void Wire(Component component, int depth)
        {
            if (component is Transform)
                return;
            foreach (FieldInfo f in SerializedFields(component.GetType()))
            {
                if (f.GetValue(component) != null)
                    continue;
                Type ft = f.FieldType;
                if (ft == typeof(string))
                    f.SetValue(component, "");
                else if (ft.IsArray && IsReferenceType(ft.GetElementType()))
                    f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                else if (IsList(ft) && IsReferenceType(ft.GetGenericArguments()[0]))
                    f.SetValue(component, Activator.CreateInstance(ft));
                else if (sShared.ContainsKey(ft))
                    f.SetValue(component, sShared[ft]());
                else if (depth > 0 && IsReferenceType(ft) && !ft.IsAssignableFrom(component.GetType()))
                    f.SetValue(component, Placeholder(component.gameObject, f.Name, ft, depth - 1));
            }
        }

        /// <summary>A GameObject, or a concrete component type (not the owner's own kind).</summary>
        static bool IsReferenceType(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>A child (at any depth) already named after the field is the one it refers to, as a prefab file lays
        /// its children out before its scripts; else a new child under the owner.</summary>
        static object Placeholder(GameObject owner, string name, Type type, int depth)
        {
            GameObject child = FindDescendant(owner.transform, name);
            if (child == null)
            {
                child = new GameObject(name);
                child.transform.SetParent(owner.transform, false);
                if (owner.transform is RectTransform)
                    child.ToRectTransform();
            }
            if (type == typeof(GameObject))
                return child;
            Component c = child.GetComponent(type) ?? child.AddComponentQuiet(type);
            Wire(c, depth);
            return c;
        }

        /// <summary>Looks through plain containers only: a child with scripts of its own keeps its children to itself.</summary>
        static GameObject FindDescendant(Transform parent, string name)
        {
            foreach (Transform child in parent.mChildren)
            {
                if (child.gameObject.name == name)
                    return child.gameObject;
                if (child.gameObject.GetComponent<MonoBehaviour>() != null)
                    continue;
                GameObject found = FindDescendant(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        public static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> result = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                        result.Add(f);
                }
            }
            return result;
        }

        public static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                return false;
            return f.IsPublic || HasSerializeField(f);
        }

        static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(false))
            {
                if (a.GetType().Name.StartsWith("SerializeField"))
                    return true;
            }
            return false;
        }
    }
}
