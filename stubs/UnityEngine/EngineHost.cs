// Stand-in for the Unity engine: EngineHost, what the host (the Player) drives: scenes, frames and the life cycle calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The folder that Resources.Load reads.</summary>
        public static string ResourcesRoot = "";

        static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        static readonly List<string> sSceneOrder = new List<string>();
        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> sPendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> sPendingLoads = new List<AsyncOperation>();
        static readonly Dictionary<AsyncOperation, string> sLoadNames = new Dictionary<AsyncOperation, string>();
        static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        static readonly List<string[]> sMessages = new List<string[]>();

        static string sActiveScene = "";
        static string sPendingScene;
        static bool sInFrame;
        /// <summary>While above 0 (a scene or a copy being built), Awake / OnEnable wait until the build ends.</summary>
        internal static int sDeferActivation;

        public static string ActiveSceneName { get { return sActiveScene; } }

        /// <summary>A scene's build index: the order in which the host registered the scenes.</summary>
        internal static int SceneIndex(string sceneName) { return sSceneOrder.IndexOf(sceneName); }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < sSceneOrder.Count ? sSceneOrder[index] : null;
        }

        /// <summary>Forgets the registered scenes, so the next registrations are the build's list from index 0.</summary>
        public static void ClearScenes()
        {
            sSceneOrder.Clear();
            sBuilders.Clear();
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            if (!sBuilders.ContainsKey(sceneName))
                sSceneOrder.Add(sceneName);
            sBuilders[sceneName] = build;
        }

        /// <summary>Loads a scene: right away from the host, at the end of the frame when a script asks during one.</summary>
        public static void LoadScene(string sceneName)
        {
            if (sInFrame)
                sPendingScene = sceneName;
            else
                DoLoadScene(sceneName);
        }

        /// <summary>Starts a scene load that ends over the next frames (LoadLevelAsync / LoadSceneAsync).</summary>
        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            sPendingLoads.Add(op);
            sLoadNames[op] = sceneName;
            return op;
        }

        static void DoLoadScene(string sceneName)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!go.mKeepOnLoad)
                    DestroyNow(go);
            }
            sActiveScene = sceneName ?? "";
            Action build;
            if (sceneName == null || !sBuilders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            sDeferActivation++;
            try
            {
                build();
            }
            finally
            {
                sDeferActivation--;
            }
            foreach (GameObject go in AllObjects())
                RefreshTree(go);
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Frame()
        {
            Frame(null);
        }

        /// <summary>Runs one frame whose input (a player's tap) comes after Start and before the updates, as Unity
        /// reads its input: what the input creates has its first Update in the next frame.</summary>
        public static void Frame(Action input)
        {
            sInFrame = true;
            try
            {
                Time.Step();
                RunMessages();
                foreach (MonoBehaviour mb in ActiveBehaviours())
                {
                    if (mb.mStarted || !mb.isActiveAndEnabled || mb.mDestroyed)
                        continue;
                    mb.mStarted = true;
                    System.Collections.IEnumerator routine = CallMethod(mb, "Start", null, false) as System.Collections.IEnumerator;
                    if (routine != null)
                        mb.StartCoroutine(routine);
                }
                if (input != null)
                    input();
                CallAll("FixedUpdate");
                CallAll("Update");
                Scheduler.RunInvokes();
                Scheduler.Resume(false);
                CallAll("LateUpdate");
                Scheduler.Resume(true);
                RunDestroys();
                RunLoads();
            }
            finally
            {
                Input.sButtonDown = Input.sButtonUp = false;
                EventSystems.EventSystem.EndTap();
                sInFrame = false;
            }
            if (sPendingScene != null)
            {
                string name = sPendingScene;
                sPendingScene = null;
                DoLoadScene(name);
            }
        }

        /// <summary>
        /// What a native plugin's UnitySendMessage does: at the next frame, the named method of every script on the
        /// active object of that name is called with the text.
        /// </summary>
        internal static void SendMessageNextFrame(string objectName, string methodName, string value)
        {
            sMessages.Add(new string[] { objectName, methodName, value });
        }

        static void RunMessages()
        {
            string[][] messages = sMessages.ToArray();
            sMessages.Clear();
            foreach (string[] m in messages)
            {
                GameObject go = GameObject.Find(m[0]);
                if (go == null)
                {
                    Debug.LogError("SendMessage: object " + m[0] + " not found");
                    continue;
                }
                foreach (Component c in go.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.mDestroyed)
                        CallMethod(mb, m[1], m[2], false);
                }
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.mStarted && mb.isActiveAndEnabled && !mb.mDestroyed)
                    CallMethod(mb, method, null, false);
            }
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.mComponents)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.mEnabled && mb.mAwoken)
                        result.Add(mb);
                }
            }
            return result;
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in sPendingDestroys.ToArray())
            {
                if (entry.Value > Time.time)
                    continue;
                sPendingDestroys.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in sPendingLoads.ToArray())
            {
                if (op.mProgress < 0.9f)
                {
                    op.mProgress = 0.9f;
                    continue;
                }
                if (!op.allowSceneActivation)
                    continue;
                sPendingLoads.Remove(op);
                sPendingScene = sLoadNames[op];
                sLoadNames.Remove(op);
                op.mProgress = 1f;
                op.mDone = true;
            }
        }

        // ---- objects ----

        internal static void Register(GameObject go) { sObjects.Add(go); }

        /// <summary>Every object of the scene (prefab assets left out), in creation order. A copy of the list is walked,
        /// since the game's socket threads look objects up too.</summary>
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in sObjects.ToArray())
            {
                if (go != null && !go.mDestroyed && !go.transform.root.gameObject.mIsAsset)
                    result.Add(go);
            }
            return result;
        }

        /// <summary>Every root object of the scene.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in LiveObjects())
            {
                if (go.transform.parent == null)
                    result.Add(go);
            }
            return result;
        }

        /// <summary>Fields of type T that a scene or prefab leaves empty refer to the asset that load gives.</summary>
        public static void ShareAsset<T>(Func<T> load) where T : Object
        {
            SceneWiring.sShared[typeof(T)] = () => load();
        }

        /// <summary>Adds a component as a scene or prefab would: its serialized references get placeholder objects.</summary>

        public static Component AddSceneComponent(GameObject go, Type type)
        {
            sDeferActivation++;
            Component c;
            try
            {
                c = go.AddComponentQuiet(type);
                SceneWiring.Wire(c, 3);
            }
            finally
            {
                sDeferActivation--;
            }
            RefreshTree(go);
            return c;
        }

        // ---- life cycle ----

        /// <summary>Brings every script of the object and its children up to date with its active state.</summary>
        internal static void RefreshTree(GameObject go)
        {
            if (sDeferActivation > 0 || go.mDestroyed)
                return;
            foreach (Component c in go.mComponents.ToArray())
                RefreshComponent(c);
            foreach (Transform child in go.transform.mChildren.ToArray())
                RefreshTree(child.gameObject);
        }

        /// <summary>Awake when first live; OnEnable / OnDisable when its active-and-enabled state changes.</summary>
        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.mDestroyed || sDeferActivation > 0)
                return;
            bool live = mb.gameObject.IsLive;
            if (live && !mb.mAwoken)
            {
                mb.mAwoken = true;
                CallMethod(mb, "Awake", null, false);
                if (mb.mDestroyed)
                    return;
                live = mb.gameObject.IsLive;
            }
            bool enable = live && mb.mAwoken && mb.mEnabled;
            if (enable && !mb.mOnEnableCalled)
            {
                mb.mOnEnableCalled = true;
                CallMethod(mb, "OnEnable", null, false);
            }
            else if (!enable && mb.mOnEnableCalled)
            {
                mb.mOnEnableCalled = false;
                CallMethod(mb, "OnDisable", null, false);
            }
            if (!live)
                Scheduler.StopAll(mb);
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            sPendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        /// <summary>Destroys right away: OnDisable and OnDestroy of the scripts, then the object leaves the scene.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.mDestroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.mDying = true;
                foreach (Transform child in go.transform.mChildren.ToArray())
                    DestroyNow(child.gameObject);
                // As in Unity, all of the object's scripts are disabled before any is destroyed.
                foreach (Component c in go.mComponents.ToArray())
                    DisableComponent(c);
                foreach (Component c in go.mComponents.ToArray())
                    EndComponent(c);
                Transform parent = go.transform.mParent;
                if (parent != null)
                    parent.mChildren.Remove(go.transform);
                go.transform.mParent = null;
                go.mDestroyed = true;
                sObjects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                    return;
                EndComponent(comp);
                comp.gameObject.RemoveComponent(comp);
                return;
            }
            obj.mDestroyed = true;
        }

        static void DisableComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.mOnEnableCalled)
            {
                mb.mOnEnableCalled = false;
                CallMethod(mb, "OnDisable", null, false);
            }
        }

        static void EndComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                DisableComponent(c);
                if (mb.mAwoken)
                    CallMethod(mb, "OnDestroy", null, false);
                Scheduler.Forget(mb);
            }
            c.mDestroyed = true;
        }

        // ---- calling scripts by name ----

        internal static object CallMethod(MonoBehaviour target, string methodName, object value)
        {
            return CallMethod(target, methodName, value, true);
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity does; errors are logged, not thrown.</summary>
        internal static object CallMethod(MonoBehaviour target, string methodName, object value, bool complain)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName, value != null);
            if (method == null)
            {
                if (complain)
                    Debug.LogError("Trying to call method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
                return null;
            }
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static bool HasMethod(MonoBehaviour target, string methodName)
        {
            return FindMethod(target.GetType(), methodName, false) != null;
        }

        static MethodInfo FindMethod(Type type, string methodName, bool withArgument)
        {
            string key = type.FullName + ":" + methodName + ":" + withArgument;
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == methodName && !m.IsGenericMethodDefinition && (count == 0 || (withArgument && count == 1)))
                    {
                        if (found == null || count == (withArgument ? 1 : 0))
                            found = m;
                    }
                }
            }
            sMethods[key] = found;
            return found;
        }
    }
}
