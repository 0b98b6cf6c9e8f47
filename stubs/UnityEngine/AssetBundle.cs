// Stand-in for the Unity engine: AssetBundle. No bundles are built for this player, so there is none to load.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) { return null; }

        public Object LoadAsset(string name) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }

        public void Unload(bool unloadAllLoadedObjects) { mDestroyed = true; }
    }
}
