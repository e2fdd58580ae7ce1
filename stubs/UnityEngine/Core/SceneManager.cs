// Stands in for the Unity engine: UnityEngine.SceneManagement (the active scene's name and scene loads).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeSceneName };
        }

        /// <summary>At the end of the frame: every scene object not kept by DontDestroyOnLoad goes, the name changes.</summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }
    }
}
