// Stands in for the Unity engine: UnityEngine.Time (a fixed 0.025 s step, scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get { return EngineHost.frameCount; } }

        public static float time { get { return (float)EngineHost.time; } }

        public static float deltaTime { get { return 0.025f * EngineHost.timeScale; } }

        public static float timeScale
        {
            get { return EngineHost.timeScale; }
            set { EngineHost.timeScale = value; }
        }
    }
}
