// Stands in for the Unity Ads plugin: the Advertisement service (shows nothing; answers with AdvertisementHost.NextResult).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized
        {
            get { return AdvertisementHost.Initialized; }
        }

        /// <summary>
        /// Ignores gameId and testMode and is initialized at once, unlike Unity Ads, which
        /// initializes asynchronously through its service.
        /// </summary>
        public static void Initialize(string gameId, bool testMode)
        {
            AdvertisementHost.Initialized = true;
        }

        public static bool IsReady(string placement)
        {
            return AdvertisementHost.Initialized && !AdvertisementHost.UnreadyPlacements.Contains(placement);
        }

        public static void Show(string placement, ShowOptions options)
        {
            AdvertisementHost.Shown.Add(placement);
            EngineHost.Later(() =>
            {
                if (options != null && options.resultCallback != null)
                {
                    options.resultCallback(AdvertisementHost.NextResult);
                }
            });
        }
    }
}
