// Stands in for the Unity engine: UnityEngine.Resources (registered prefabs, .bytes text assets, placeholder sprites).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (EngineHost.prefabs.TryGetValue(path, out Object prefab))
            {
                GameObject gameObject = prefab as GameObject ?? ((Component)prefab).gameObject;
                if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return gameObject;
                return typeof(Component).IsAssignableFrom(systemTypeInstance) ? gameObject.GetComponent(systemTypeInstance) : null;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
                return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            // Unity returns null when no sprite exists at the path, but here every Sprite request
            // goes to Sprite.CreateBlank.
            if (systemTypeInstance == typeof(Sprite)) return Sprite.CreateBlank(path);
            return null;
        }
    }
}
