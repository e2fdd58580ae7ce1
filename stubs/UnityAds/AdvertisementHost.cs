// Stands in for the Unity Ads plugin: the host-facing side (the result the next shown ad answers, the placements not ready, the shown placements).
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class AdvertisementHost
    {
        public static ShowResult NextResult = ShowResult.Finished;
        internal static bool Initialized;
        internal static readonly List<string> Shown = new List<string>();
        public static readonly List<string> UnreadyPlacements = new List<string>();

        public static IReadOnlyList<string> ShownPlacements
        {
            get { return Shown; }
        }

        static AdvertisementHost()
        {
            EngineHost.Resetting += () =>
            {
                NextResult = ShowResult.Finished;
                Initialized = false;
                Shown.Clear();
                UnreadyPlacements.Clear();
            };
        }
    }
}
