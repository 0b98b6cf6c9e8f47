// Stand-in for the Unity engine: Resources, the game's assets read by path from EngineHost.ResourcesRoot.
// A text file is a TextAsset; a .prefab text file lists its root's component types one per line, and its child
// objects as "path/of/child: Type, Type" lines (a path alone makes an empty child); "-> Method(argument)" after a
// button's line wires its onClick to that method of a script on the prefab's root, as the prefab file would; the art is
// missing, so a sprite, texture, material or sound asked for by type is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> sComponentTypes;

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            Object asset;
            if (sLoaded.TryGetValue(key, out asset) && asset != null)
                return asset;
            asset = Read(path, systemTypeInstance);
            if (asset != null)
                sLoaded[key] = asset;
            return asset;
        }

        /// <summary>Nothing to free here.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.mProgress = 1f;
            op.mDone = true;
            return op;
        }

        static Object Read(string path, Type type)
        {
            string file = FindFile(path);
            string name = Path.GetFileName(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = file != null && file.EndsWith(".prefab") ? (GameObject)Load(path, typeof(GameObject)) : null;
                return prefab == null ? null : prefab.GetComponent(type);
            }
            if (file == null)
                return IsArt(type) ? Blank(type, name) : null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            if (ext == ".prefab")
                asset = ReadPrefab(file, name);
            else if (IsArt(type))
                asset = Blank(type, name);
            else if (ext == ".mat")
                asset = new Material((Shader)null);
            else if (ext == ".png" || ext == ".jpg" || ext == ".tga" || ext == ".psd")
                asset = new Texture2D(2, 2);
            else if (ext == ".wav" || ext == ".mp3" || ext == ".ogg")
                asset = new AudioClip();
            else
                asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = name;
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>The file at Resources/path with any extension.</summary>
        static string FindFile(string path)
        {
            string full = Path.Combine(EngineHost.ResourcesRoot ?? "", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir, stem + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"))
                    return f;
            }
            return null;
        }

        static bool IsArt(Type type)
        {
            return type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Material) || type == typeof(AudioClip);
        }

        static Object Blank(Type type, string name)
        {
            Object art;
            if (type == typeof(Sprite))
                art = new Sprite();
            else if (type == typeof(Material))
                art = new Material((Shader)null);
            else if (type == typeof(AudioClip))
                art = new AudioClip();
            else
                art = new Texture2D(2, 2);
            art.name = name;
            return art;
        }

        /// <summary>A prefab asset: a GameObject whose root carries the listed components, wired as a scene would be.</summary>
        static GameObject ReadPrefab(string file, string name)
        {
            GameObject go = new GameObject(name, true);
            foreach (string line in File.ReadAllLines(file))
            {
                string entry = line.Trim();
                if (entry.Length == 0 || entry.StartsWith("#"))
                    continue;
                int assign = entry.IndexOf('=');
                if (assign >= 0)
                {
                    AssignList(go, entry.Substring(0, assign).Trim(), entry.Substring(assign + 1));
                    continue;
                }
                GameObject target = go;
                string wired = null;
                int arrow = entry.IndexOf("->");
                if (arrow >= 0)
                {
                    wired = entry.Substring(arrow + 2).Trim();
                    entry = entry.Substring(0, arrow);
                }
                int colon = entry.IndexOf(':');
                if (colon >= 0)
                {
                    target = PrefabChild(go, entry.Substring(0, colon).Trim());
                    entry = entry.Substring(colon + 1);
                }
                foreach (string part in entry.Split(','))
                {
                    string typeName = part.Trim();
                    if (typeName.Length == 0)
                        continue;
                    Type type = FindComponentType(typeName);
                    if (type == null)
                        Debug.LogError("Prefab " + file + ": no component type " + typeName);
                    else
                        EngineHost.AddSceneComponent(target, type);
                }
                if (wired != null)
                    WireClick(go, target.GetComponent<UI.Button>(), wired);
            }
            return go;
        }

        /// <summary>"Type.field = name, name": the root's component gets, in its list or array field, blank art of those
        /// names (an atlas's sprites) or the children of those names, made with the element's type; a single reference
        /// field gets the child at the path ("." the root), a vector field its "x y z", an enum field its value's name, and
        /// an array of plain values its elements' fields ("field:value field:value, ..."). "path/Type.field" sets the
        /// field of the child's component.</summary>
        static void AssignList(GameObject root, string member, string names)
        {
            int dot = member.LastIndexOf('.');
            string typeName = member.Substring(0, dot);
            int slash = typeName.LastIndexOf('/');
            GameObject owner = slash < 0 ? root : PrefabChild(root, typeName.Substring(0, slash));
            Component c = owner.GetComponent(FindComponentType(typeName.Substring(slash + 1)));
            System.Reflection.FieldInfo field = c.GetType().GetField(member.Substring(dot + 1));
            if (field.FieldType.IsEnum)
            {
                field.SetValue(c, Enum.Parse(field.FieldType, names.Trim()));
                return;
            }
            Type plain = field.FieldType.IsArray ? field.FieldType.GetElementType() : null;
            if (plain != null && !IsArt(plain) && !typeof(Object).IsAssignableFrom(plain))
            {
                // Plain values, each written field by field.
                string[] items = names.Split(',');
                Array array = Array.CreateInstance(plain, items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    object item = Activator.CreateInstance(plain);
                    foreach (string pair in items[i].Trim().Split(' '))
                    {
                        int colon = pair.IndexOf(':');
                        System.Reflection.FieldInfo f = plain.GetField(pair.Substring(0, colon));
                        string value = pair.Substring(colon + 1);
                        f.SetValue(item, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                    }
                    array.SetValue(item, i);
                }
                field.SetValue(c, array);
                return;
            }
            if (field.FieldType == typeof(Vector3))
            {
                // A vector: its three numbers, "x y z".
                string[] xyz = names.Trim().Split(' ');
                field.SetValue(c, new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2])));
                return;
            }
            if (!field.FieldType.IsArray && !field.FieldType.IsGenericType)
            {
                // A single reference: the child at the path, or the root itself for ".".
                string path = names.Trim();
                GameObject target = path == "." ? root : PrefabChild(root, path);
                field.SetValue(c, field.FieldType == typeof(GameObject) ? (object)target : target.GetComponent(field.FieldType));
                return;
            }
            Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
            List<object> values = new List<object>();
            foreach (string part in names.Split(','))
            {
                string name = part.Trim();
                if (name.Length == 0)
                    continue;
                if (IsArt(element))
                    values.Add(Blank(element, name));
                else
                {
                    GameObject child = PrefabChild(root, name);
                    values.Add(element == typeof(GameObject) ? child : child.GetComponent(element) ?? EngineHost.AddSceneComponent(child, element));
                }
            }
            System.Collections.IList list = (System.Collections.IList)field.GetValue(c);
            if (field.FieldType.IsArray)
            {
                Array array = Array.CreateInstance(element, list.Count + values.Count);
                list.CopyTo(array, 0);
                for (int i = 0; i < values.Count; i++)
                    array.SetValue(values[i], list.Count + i);
                field.SetValue(c, array);
            }
            else
            {
                foreach (object value in values)
                    list.Add(value);
            }
        }

        /// <summary>The button's onClick calls "Method(argument)" (argument optional) of the root's script that has it.</summary>
        static void WireClick(GameObject root, UI.Button button, string call)
        {
            int open = call.IndexOf('(');
            string method = call.Substring(0, open).Trim();
            string argument = call.Substring(open + 1, call.LastIndexOf(')') - open - 1).Trim();
            Events.PersistentCall persistent = new Events.PersistentCall();
            foreach (MonoBehaviour mb in root.GetComponents<MonoBehaviour>())
            {
                foreach (System.Reflection.MethodInfo m in mb.GetType().GetMethods())
                {
                    if (m.Name == method && m.GetParameters().Length == (argument.Length == 0 ? 0 : 1))
                    {
                        persistent.Target = mb;
                        persistent.Method = m;
                    }
                }
            }
            if (persistent.Method == null)
            {
                Debug.LogError("Prefab " + root.name + ": no method " + call);
                return;
            }
            if (argument.Length > 0)
                persistent.Arguments = new object[] { Convert.ChangeType(argument, persistent.Method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            button.onClick.mPersistentCalls.Add(persistent);
        }

        /// <summary>The prefab's child at the path, made (with its parents) when missing; a UI prefab's children are UI objects.</summary>
        static GameObject PrefabChild(GameObject root, string path)
        {
            Transform parent = root.transform;
            foreach (string name in path.Split('/'))
            {
                Transform child = parent.Find(name);
                if (child == null)
                {
                    GameObject go = new GameObject(name, true);
                    if (root.transform is RectTransform)
                        go.ToRectTransform();
                    go.transform.SetParent(parent, false);
                    child = go.transform;
                }
                parent = child;
            }
            return parent.gameObject;
        }

        /// <summary>A component type by full or short name, from every loaded assembly.</summary>
        internal static Type FindComponentType(string typeName)
        {
            if (sComponentTypes == null)
            {
                sComponentTypes = new Dictionary<string, Type>();
                foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = a.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                            continue;
                        sComponentTypes[t.FullName] = t;
                        if (!sComponentTypes.ContainsKey(t.Name))
                            sComponentTypes[t.Name] = t;
                    }
                }
            }
            Type found;
            return sComponentTypes.TryGetValue(typeName, out found) ? found : null;
        }
    }
}
