// Stands in for the Google Mobile Ads plugin: an interstitial ad (loads on a later frame, counts the times shown).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public static int ShownCount { get; private set; }

        public event EventHandler<EventArgs> OnAdLoaded;

        static InterstitialAd()
        {
            EngineHost.Resetting += () => ShownCount = 0;
        }

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            EngineHost.Later(() =>
            {
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
        }

        public void Show()
        {
            ShownCount++;
        }
    }
}
