// Stands in for the Umeng analytics plugin: records the app key and channel it was started with.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        static Analytics()
        {
            EngineHost.Resetting += () =>
            {
                AppKey = null;
                ChannelId = null;
            };
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
        }
    }
}
