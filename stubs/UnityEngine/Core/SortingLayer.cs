// Stands in for the Unity engine: UnityEngine.SortingLayer (sorting layer names and ids from the settings file).
namespace UnityEngine
{
    public struct SortingLayer
    {
        /// <summary>The layer's number in the settings file; 0 (Default) when missing.</summary>
        public static int NameToID(string name)
        {
            return ProjectSettings.sortingLayers.TryGetValue(name, out int id) ? id : 0;
        }

        public static string IDToName(int id)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, int> pair in ProjectSettings.sortingLayers)
                if (pair.Value == id) return pair.Key;
            return null;
        }
    }
}
