// Stands in for the Unity engine: UnityEngine.Debug (log lines go to the console).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
