// Stand-in for the Unity engine: AssetBundle. No bundles are built for this player, so there is none to load.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { mDestroyed = true; }
    }
}
