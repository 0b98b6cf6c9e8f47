// Helpers for the scene builders: what a scene file holds (root objects, canvases, cameras, the event system).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class SceneKit
    {
        /// <summary>Adds a component as the scene file would: its serialized references get placeholder objects.</summary>
        public static T Add<T>(GameObject go) where T : Component
        {
            return (T)EngineHost.AddSceneComponent(go, typeof(T));
        }

        /// <summary>A child object; under a UI object it is a UI object too (RectTransform).</summary>
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            if (parent.transform is RectTransform)
                go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>Moves the objects (GameObjects or components) under the parent, as the scene's hierarchy nests them.</summary>
        public static void Nest(Object parent, params Object[] children)
        {
            foreach (Object child in children)
                Go(child).transform.SetParent(Go(parent).transform, false);
        }

        static GameObject Go(Object o)
        {
            return o as GameObject ?? ((Component)o).gameObject;
        }

        /// <summary>The scene's camera, tagged MainCamera.</summary>
        public static Camera MainCamera()
        {
            GameObject go = new GameObject("Main Camera");
            go.tag = "MainCamera";
            return go.AddComponent<Camera>();
        }

        /// <summary>The scene's event system object (EventSystem.current).</summary>
        public static void EventSystem()
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
        }

        /// <summary>A screen canvas of 1280x720 drawn by the camera.</summary>
        public static GameObject Canvas(string name, Camera camera)
        {
            GameObject go = new GameObject(name);
            MakeCanvas(go, camera);
            return go;
        }

        /// <summary>A placeholder object becomes a canvas of its own (a prefab or sub-canvas).</summary>
        public static void MakeCanvas(GameObject go, Camera camera)
        {
            Canvas canvas = go.GetComponent<Canvas>() ?? go.AddComponent<Canvas>();
            canvas.worldCamera = camera;
            ((RectTransform)go.transform).sizeDelta = new Vector2(1280f, 720f);
        }

        /// <summary>The canvas scales from the 1280x720 screen the game's layouts are made for (its CanvasScaler).</summary>
        public static void ScaleCanvas(GameObject canvas)
        {
            canvas.AddComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(1280f, 720f);
        }

        /// <summary>The scene's settings object.</summary>
        public static SceneConfig Config(SceneType type)
        {
            SceneConfig config = Add<SceneConfig>(new GameObject("SceneConfig"));
            config.type = type;
            return config;
        }

        /// <summary>The camera's path on entering the scene: one leg of half a second, from where the camera is to the
        /// same place.</summary>
        public static CameraPathController CameraPath(Camera camera)
        {
            CameraPathController path = Add<CameraPathController>(new GameObject("CameraPath"));
            path.CameraObject = camera.gameObject;
            path.PathPoints = new GameObject[] { new GameObject("PathPoint0"), new GameObject("PathPoint1") };
            foreach (GameObject point in path.PathPoints)
            {
                point.transform.SetParent(path.transform, false);
                point.transform.position = camera.transform.position;
            }
            path.Durations = new float[] { 0.5f };
            return path;
        }

        /// <summary>The building grid: a plane whose renderer shows the grid texture, of the size the scene sets.</summary>
        public static GridPlane BuildingGrid()
        {
            GameObject go = new GameObject("GridPlane");
            go.AddComponent<MeshRenderer>();
            GridPlane grid = Add<GridPlane>(go);
            // 40 x 40 building cells, and the path grid at GameConfig's finer step (GridSizeForPath 50 to 100).
            grid.XGridCountForBuilding = 40;
            grid.ZGridCountForBuilding = 40;
            grid.XGridCountForPath = 80;
            grid.ZGridCountForPath = 80;
            return grid;
        }

        /// <summary>The ground of a city or a battlefield: it takes the taps on the land.</summary>
        public static void Ground()
        {
            GameObject land = new GameObject("Land");
            land.AddComponent<BoxCollider>().size = new Vector3(8000f, 1f, 8000f);
            Add<Land>(land);
        }

        /// <summary>The scene's notice canvas: AlertMessage with its MessageAlert template (a Text and an Image).</summary>
        public static void Alerts(Camera camera)
        {
            AlertMessage alerts = Add<AlertMessage>(Canvas("AlertCanvas", camera));
            MessageAlert template = alerts.AlertTemplate;
            template.tfTxt = template.txt.rectTransform;
            template.tfImg = template.img.rectTransform;
            template.gameObject.SetActive(false);
        }

        /// <summary>The guide's agent on a button: at these steps of the group the guide points at it, and it alone takes
        /// taps.</summary>
        public static GuideAgentController GuideAgent(GameObject go, GuideGroupEnum group, params int[] steps)
        {
            return GuideAgent(go, GuideSteps(group, steps));
        }

        /// <summary>The guide's agent on a button, at each of these groups' steps.</summary>
        public static GuideAgentController GuideAgent(GameObject go, params GuideStepInfo[] ids)
        {
            GuideAgentController agent = Add<GuideAgentController>(go);
            agent.ObjectType = BelongToObjectType.UIRect;
            agent.Ids = ids;
            return agent;
        }

        /// <summary>One step of a guide's group.</summary>
        public static GuideStepInfo GuideStep(GuideGroupEnum group, int step)
        {
            return new GuideStepInfo { Group = group, Step = step };
        }

        /// <summary>The same step of several groups.</summary>
        public static GuideStepInfo[] GuideSteps(int step, params GuideGroupEnum[] groups)
        {
            return System.Array.ConvertAll(groups, group => GuideStep(group, step));
        }

        /// <summary>The steps of a guide's group, as an agent's list in the scene file holds them.</summary>
        public static GuideStepInfo[] GuideSteps(GuideGroupEnum group, params int[] steps)
        {
            return System.Array.ConvertAll(steps, step => GuideStep(group, step));
        }

        /// <summary>A panel canvas of the scene, hidden until opened.</summary>
        public static T Panel<T>(Camera camera) where T : Component
        {
            return Panel<T>(camera, typeof(T).Name);
        }

        /// <summary>A panel canvas of the scene under the name its scene file gives it, hidden until opened.</summary>
        public static T Panel<T>(Camera camera, string name) where T : Component
        {
            GameObject go = Canvas(name, camera);
            T panel = Add<T>(go);
            go.SetActive(false);
            return panel;
        }

        /// <summary>The component's array or list field gets n objects (children named after the field and their
        /// index), each carrying the element's component type, as the scene file's list would hold them.</summary>
        public static void Slots(Component owner, string field, int n)
        {
            System.Reflection.FieldInfo f = owner.GetType().GetField(field);
            System.Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            System.Collections.IList list = f.FieldType.IsArray ? (System.Collections.IList)System.Array.CreateInstance(type, n)
                : (System.Collections.IList)System.Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < n; i++)
            {
                GameObject go = Child(owner.gameObject, field + i);
                object slot = type == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(type) ? go.transform : (object)EngineHost.AddSceneComponent(go, type);
                if (f.FieldType.IsArray)
                    list[i] = slot;
                else
                    list.Add(slot);
            }
            f.SetValue(owner, list);
        }

        /// <summary>A text label under the parent.</summary>
        public static Text Label(GameObject parent, string name)
        {
            return Child(parent, name).AddComponent<Text>();
        }
    }
}
