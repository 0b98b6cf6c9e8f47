// Stand-in for the Unity engine: SceneManagement.SceneManager and Scene, loading the scenes the host registered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string mName;

        internal Scene(string name) { mName = name; }

        public string name { get { return mName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(EngineHost.ActiveSceneName); }

        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
    }
}
