// Stands in for the Google Play Games plugin: the social platform (no account can sign in here).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        static PlayGamesPlatform()
        {
            EngineHost.Resetting += () =>
            {
                if (Social.Active is PlayGamesPlatform)
                {
                    Social.Active = null;
                }
            };
        }

        public static PlayGamesPlatform Activate()
        {
            // This makes a new platform on each call, unlike the plugin, whose Activate returns
            // its one shared instance.
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                EngineHost.Later(() => callback(false));
            }
        }
    }
}
