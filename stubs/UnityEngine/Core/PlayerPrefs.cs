// Stands in for the Unity engine: UnityEngine.PlayerPrefs (integer values, kept in memory).
namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static bool HasKey(string key)
        {
            return EngineHost.playerPrefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return EngineHost.playerPrefs.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Held in memory only, unlike Unity, which saves prefs to disk.
            EngineHost.playerPrefs[key] = value;
        }

        public static void DeleteAll()
        {
            EngineHost.playerPrefs.Clear();
        }
    }
}
