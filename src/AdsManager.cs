/*
 * Shows ads from two services behind a singleton: Google Mobile Ads interstitials on a random
 * chance, and Unity Ads rewarded videos. Start initializes Unity Ads and reads the PlayerPrefs
 * flag that switches interstitials off, and a rewarded video's result arrives later in
 * HandleShowResult.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    int interstitialProp = 50;
    bool adsDisable;
    public static string ShowAdsKey = "DONT_SHOW_ADS";
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start ()
    {
        if(UnityEngine.Advertisements.Advertisement.isSupported)
        {
            UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        }
        // Only the key's presence counts, and adsDisable is set only here, so a flag written by
        // SetDontShowAds takes effect the next time Start runs.
        if(PlayerPrefs.HasKey(ShowAdsKey))
        {
            adsDisable = true;
        }
	}
    public void RequestInterstitial()
    {
        if(adsDisable)
        {
            return;
        }
        // Range(0,100) returns 0 to 99, so values 0 to 50 pass: 51 of 100 calls go on to load an
        // ad.
        if(UnityEngine.Random.Range(0,100) > interstitialProp)
        {
            return;
        }
        string adId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        InterstitialAd interstitial = new InterstitialAd(adId);
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request);
        interstitial.OnAdLoaded += (sender, e) =>
        {
            interstitial.Show();
        };
    }
    /// <summary>
    /// Coroutine that polls every half second until Unity Ads is initialized and the rewardedVideo
    /// placement is ready, then activates obj; it keeps polling for as long as that stays false.
    /// </summary>
    public IEnumerator IsReardAdsAvailable(GameObject obj)
    {
        while(!UnityEngine.Advertisements.Advertisement.isInitialized || !UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            yield return new WaitForSeconds(0.5f);
        }
        obj.SetActive(true);
    }
    public void ShowRewardAds(Action cb)
    {
        // When no video is ready the call does nothing, and cb is neither stored nor called.
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            rewardFinishedCallback = cb;
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
        }

    }

    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched video runs the stored callback; skipped and failed results
            // grant nothing.
            case UnityEngine.Advertisements.ShowResult.Finished:
                rewardFinishedCallback();
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                break;
        }
    }

    bool rewardBasedEventHandlersSet = false;
    // The callback to call when the video ad finished successfully.
    Action rewardFinishedCallback;

    public void SetDontShowAds()
    {
        PlayerPrefs.SetInt(ShowAdsKey, 0);
    }
}
