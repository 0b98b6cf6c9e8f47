// The host's part, as Unity's player does it: registers the scene builders, loads the first scene, runs frames and
// passes on a player's hands, given as commands:
//   click <object path>          a tap on the object (a UI object, or a scene object's collider)
//   drag <object path> <dx> <dy>  a scene object pressed, dragged by dx, dy screen pixels over some frames and released
//   type <object path> <text>    typing the text into the input field on the object
//   frames <n>                   runs n frames (at 30 frames a second)
//   show                         lists the active objects that show text or take taps, with the text they show
// Program reads the commands from standard input; a test calls Run itself.
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class PlayerHost
    {
        /// <summary>Reads the game's data from resourcesRoot (src/Resources), registers the scenes and loads the first.</summary>
        public static void Start(string resourcesRoot)
        {
            EngineHost.ResourcesRoot = Path.GetFullPath(resourcesRoot);
            Scenes.Register(Path.Combine(EngineHost.ResourcesRoot, "Config", "GameConfig.txt"));
            // The UI's images take their sprites from the main UI atlas.
            EngineHost.ShareAsset(() => Resources.Load<Common.Tools.Atlas>("Atlas/UIMain"));
            EngineHost.LoadScene(Scenes.First);
        }

        /// <summary>Runs one command; answers what it prints (empty for most).</summary>
        public static string Run(string command)
        {
            string word = FirstWord(command.Trim(), out string rest);
            switch (word)
            {
                case "click":
                    GameObject target = FindPath(rest);
                    if (target == null)
                        return "no active object " + rest + "\n";
                    if (SendMouseEvents.TakesPointer(target))
                    {
                        RunFrames(1, () => SendMouseEvents.Press(target));
                        RunFrames(1, () => SendMouseEvents.Release(target));
                    }
                    else
                        RunFrames(1, () => EventSystem.Click(target));
                    return "";
                case "drag":
                    string[] args = rest.Split(' ');
                    GameObject dragged = args.Length == 3 ? FindPath(args[0]) : null;
                    if (dragged == null)
                        return "no active object " + args[0] + "\n";
                    Drag(dragged, float.Parse(args[1]), float.Parse(args[2]));
                    return "";
                case "type":
                    string path = FirstWord(rest, out string text);
                    GameObject field = FindPath(path);
                    if (field == null)
                        return "no active object " + path + "\n";
                    EventSystem.Type(field, text);
                    return "";
                case "frames":
                    int n;
                    if (!int.TryParse(rest, out n))
                        n = 1;
                    RunFrames(n);
                    return "";
                case "show":
                    return Show();
                default:
                    return "commands: click <path>, drag <path> <dx> <dy>, type <path> <text>, frames <n>, show, quit\n";
            }
        }

        static string FirstWord(string line, out string rest)
        {
            int space = line.IndexOf(' ');
            if (space < 0)
            {
                rest = "";
                return line;
            }
            rest = line.Substring(space + 1).Trim();
            return line.Substring(0, space);
        }

        /// <summary>A press on the scene object, the pointer moved in ten steps, one a frame, and the release.</summary>
        /// <summary>A scene object is pressed, dragged and let go; a UI object is swiped across.</summary>
        static void Drag(GameObject target, float dx, float dy)
        {
            if (!SendMouseEvents.TakesTaps(target))
            {
                EventSystem.Swipe(target, dx, dy, 10, () => RunFrames(1));
                return;
            }
            SendMouseEvents.Press(target);
            for (int i = 0; i < 10; i++)
            {
                SendMouseEvents.Drag(target, dx / 10f, dy / 10f);
                RunFrames(1);
            }
            SendMouseEvents.Release(target);
        }

        static void RunFrames(int n)
        {
            RunFrames(n, null);
        }

        /// <summary>Frames at the player's pace (1/30 s each), so that the network has the time it has on a device; the
        /// input (a tap) comes in the first.</summary>
        static void RunFrames(int n, System.Action input)
        {
            Stopwatch watch = Stopwatch.StartNew();
            for (int i = 0; i < n; i++)
            {
                EngineHost.Frame(i == 0 ? input : null);
                int wait = (int)((i + 1) * 1000L / 30 - watch.ElapsedMilliseconds);
                if (wait > 0)
                    Thread.Sleep(wait);
            }
        }

        /// <summary>The active object at root/child/... (names compared whole).</summary>
        static GameObject FindPath(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in EngineHost.AllObjects())
            {
                if (root.name != parts[0] || !root.activeInHierarchy)
                    continue;
                GameObject found = FindBelow(root, parts, 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject FindBelow(GameObject go, string[] parts, int index)
        {
            if (index == parts.Length)
                return go;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (ShownName(go, child) != parts[index] || !child.activeInHierarchy)
                    continue;
                GameObject found = FindBelow(child, parts, index + 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The child's name in a path: the second and later active children of one name get #2, #3, ...</summary>
        static string ShownName(GameObject parent, GameObject child)
        {
            int n = 1;
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                GameObject other = parent.transform.GetChild(i).gameObject;
                if (other == child)
                    break;
                if (other.name == child.name && other.activeSelf)
                    n++;
            }
            return n == 1 ? child.name : child.name + "#" + n;
        }

        static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-- scene " + EngineHost.ActiveSceneName + ", frame " + Time.frameCount);
            foreach (GameObject root in EngineHost.AllObjects())
            {
                if (root.activeInHierarchy)
                    ShowTree(root, root.name, sb);
            }
            sb.AppendLine("--");
            return sb.ToString();
        }

        static void ShowTree(GameObject go, string path, StringBuilder sb)
        {
            string text = ShownText(go);
            bool clickable = TakesTaps(go);
            if (text != null || clickable)
            {
                sb.Append(path);
                if (clickable)
                    sb.Append(" [tap]");
                if (text != null)
                    sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                sb.AppendLine();
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                    ShowTree(child, path + "/" + ShownName(go, child), sb);
            }
        }

        static string ShownText(GameObject go)
        {
            InputField field = go.GetComponent<InputField>();
            if (field != null && field.enabled)
                return field.text ?? "";
            Text label = go.GetComponent<Text>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                return label.text;
            return null;
        }

        static bool TakesTaps(GameObject go)
        {
            // While the guide's white lists hold anything, only what they let through takes taps.
            EventTriggerManager trigger = go.GetComponent<EventTriggerManager>();
            if (trigger != null && !trigger.IsAllowed())
                return false;
            if (SendMouseEvents.TakesPointer(go))
                return UserGuideWhiteList.IfCanClick(go);
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled)
                    continue;
                if (c is Selectable || c is IPointerClickHandler || c is IPointerDownHandler)
                    return true;
            }
            return false;
        }
    }
}
