// Stand-in for the Unity engine: Application, facts about the running player (answered as the editor's play mode would).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string sDataPath;

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>The version and identifier of a project whose player settings were left at Unity's defaults.</summary>
        public static string version { get { return "1.0"; } }
        public static string bundleIdentifier { get { return "com.Company.ProductName"; } }

        public static int targetFrameRate = -1;

        /// <summary>A real folder for the player's data, under the system's temporary folder.</summary>
        public static string dataPath
        {
            get
            {
                if (sDataPath == null)
                {
                    sDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", "Data");
                    Directory.CreateDirectory(sDataPath);
                }
                return sDataPath;
            }
        }

        public static int loadedLevel { get { return EngineHost.SceneIndex(EngineHost.ActiveSceneName); } }
        public static string loadedLevelName { get { return EngineHost.ActiveSceneName; } }

        public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadSceneAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.LoadSceneAsync(EngineHost.SceneName(index)); }

        /// <summary>No browser here: opening a link does nothing.</summary>
        public static void OpenURL(string url) { }
    }
}
