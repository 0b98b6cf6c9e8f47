// Stand-in for the Unity engine: Instantiate's copy of an object tree: objects, components and their fields,
// with references inside the tree pointing into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        public static Transform TransformOf(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
                return go.transform;
            Component c = o as Component;
            return c != null ? c.transform : null;
        }

        /// <summary>Copies original (a GameObject, a component with its GameObject, or an asset); place: set world position/rotation.</summary>
        public static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Transform source = TransformOf(original);
            if (source == null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            EngineHost.sDeferActivation++;
            try
            {
                copy = CopyTree(source.gameObject, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null)
                    copy.transform.SetParent(parent, false);
                if (place)
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
            }
            finally
            {
                EngineHost.sDeferActivation--;
            }
            EngineHost.RefreshTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.mActiveSelf = source.mActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            if (source.transform is RectTransform)
                go.ToRectTransform();
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.mChildren)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.mParent = go.transform;
                go.transform.mChildren.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>Engine components keep all their state; game scripts their serialized fields, as Unity copies them.</summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            Transform t = target as Transform;
            if (t != null)
            {
                t.CopyValues((Transform)source);
                return;
            }
            Behaviour b = target as Behaviour;
            if (b != null)
                b.mEnabled = ((Behaviour)source).mEnabled;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool engine = IsEngineType(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsEventOrDelegate(f.FieldType))
                    {
                        CopyPersistentCalls(f.GetValue(source) as Events.UnityEvent, f.GetValue(target) as Events.UnityEvent, map);
                        continue;
                    }
                    if (engine || (SceneWiring.IsSerialized(f) && IsSerializable(f.FieldType)))
                        f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
                }
            }
        }

        /// <summary>The calls a prefab wires to an event are copied, their targets pointed into the copy.</summary>
        static void CopyPersistentCalls(Events.UnityEvent source, Events.UnityEvent target, Dictionary<Object, Object> map)
        {
            if (source == null || target == null)
                return;
            foreach (Events.PersistentCall call in source.mPersistentCalls)
            {
                Events.PersistentCall copy = new Events.PersistentCall();
                Object mapped;
                copy.Target = map.TryGetValue(call.Target, out mapped) ? mapped : call.Target;
                copy.Method = call.Method;
                copy.Arguments = call.Arguments;
                target.mPersistentCalls.Add(copy);
            }
        }

        static bool IsEngineType(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        /// <summary>Delegates and UnityEvents: listeners added at run time are not copied; the copy keeps its own.</summary>
        static bool IsEventOrDelegate(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t))
                return true;
            for (; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.Events")
                    return true;
            }
            return false;
        }

        /// <summary>The field types Unity serializes.</summary>
        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract)
                return false;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            // Classes from the engine's namespaces that are not Objects count as not serializable,
            // so a game script's field of such a type, an AnimationCurve say, is not copied and
            // keeps the value the new component was built with; Unity serializes and copies such
            // fields.
            return IsEngineType(t) ? t.IsValueType : t.IsSerializable;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy; Unity's serializer gives a null field of a
            // serializable class, array or List a new empty instance instead.
            if (value == null)
                return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string || value is Delegate || depth > 7)
                return value;
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (t.IsSerializable && !IsEngineType(t) && !t.IsArray)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (Type ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
                {
                    foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            // Engine classes that are not Objects end here and are returned as they are, so a
            // clone of an engine component shares that field's instance with its original (a
            // LayoutGroup's RectOffset, say) and a change through one shows in the other; Unity
            // gives the clone its own instance.
            return value;
        }
    }
}
