// Stands in for the Unity engine: UnityEngine.Application (data path, version and bundle id from the settings file).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Exists once asked for, as on a device.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.persistentDataPath);
                return EngineHost.persistentDataPath;
            }
        }

        public static string version { get { return ProjectSettings.Value("version"); } }

        public static string bundleIdentifier { get { return ProjectSettings.Value("bundleIdentifier"); } }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }
}
