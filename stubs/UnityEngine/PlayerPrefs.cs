// Stand-in for the Unity engine: PlayerPrefs, the player's saved settings, kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void DeleteKey(string key) { sValues.Remove(key); }

        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static void SetString(string key, string value) { sValues[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        /// <summary>The stored value if it has the asked type, else the default (as Unity answers).</summary>
        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return sValues.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }
}
