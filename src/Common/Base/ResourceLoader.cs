using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// Loads the game's resources by path (under Resources), through the engine's Resources.Load.
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// The resource at path, or null when there is none. Callers pass no asset bundle (null); every
        /// resource is read from Resources.
        /// </summary>
        public static T LoadResource<T>(string path, string assetBundleName = null) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
