using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 9-13, 15, 16, 19-21 (effects, sound, quit dialog, camera, background, chooser, bonus start
/// screen, ads, purchases, sign-in), then the rules they rest on.
/// </summary>
public class ServiceTests : GameTest
{
	/// <summary>
	/// Product ids are this prefix plus a name such as product1.
	/// </summary>
	const string Bundle = "com.example.westernduel.";

	[Fact]
	public void Job09_Effects_PooledReusedAndReturned_CoinBurstExact_ShootTone ()
	{
		StartGame ();
		EffectManager effects = Scene.EffectManager;
		Assert.Equal (40, effects.transform.childCount); // five of each type but CoinBurst
		List<GameObject> played = new List<GameObject> ();
		// Six plays from a pool of five, so the sixth has to be made anew.
		for (int i = 0; i < 6; i++) {
			played.Add (effects.PlayEffect (EffectManager.EffectType.BodyShootBlood, Scene.Enemy.transform, Vector3.one, Quaternion.identity));
		}
		Assert.Equal (35, effects.transform.childCount); // five taken from the pool, a sixth made
		Assert.Equal (6, played.Distinct ().Count ());
		Assert.All (played, effect => Assert.True (effect.activeSelf && effect.transform.parent == Scene.Enemy.transform));
		// After 1.1 s all six are inactive, and the one made beyond the pool ends up under
		// DataCenter's transform.
		EngineHost.StepSeconds (1.1f);
		Assert.All (played, effect => Assert.False (effect.activeSelf));
		Assert.Equal (DataCenter.Instance.transform, played [5].transform.parent);
		// A play with no parent hands out one of those six again.
		Assert.Contains (effects.PlayEffect (EffectManager.EffectType.BodyShootBlood, null, Vector3.zero, Quaternion.identity), played);

		// Exact count: the burst's min and max are both 7, at time 0.
		effects.PlayCoinBurst (7, Vector3.zero);
		ParticleSystem coins = Assert.Single (effects.GetComponentsInChildren<ParticleSystem> ());
		ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[2];
		Assert.Equal (1, coins.emission.GetBursts (bursts));
		Assert.Equal ((7, 7, 0f), (bursts [0].minCount, bursts [0].maxCount, bursts [0].time));
		Assert.True (coins.isPlaying);

		// With the seed set, 40 shots, each followed by six frames, give one tone each, and both
		// ends of 92..100 are drawn.
		Random.InitState (3);
		for (int i = 0; i < 40; i++) {
			effects.PlayShootEffect (EffectManager.EffectType.Pistol_Shoot, Vector3.zero, Quaternion.identity);
			EngineHost.Step (6);
		}
		List<int> tones = AndroidNativeAudio.PlayedPaths.Select (path => int.Parse (Path.GetFileNameWithoutExtension (path))).ToList ();
		Assert.Equal (40, tones.Count);
		Assert.Equal ((92, 100), (tones.Min (), tones.Max ()));
	}

	[Fact]
	public void Job10_Sound_TonesBatchedEverySixthFrame_MusicPlaysPausesResumesAndPicksTrack ()
	{
		StartGame ();
		AudioManager audio = Scene.AudioManager;
		// Sound was never set, yet it reads 1 after start, so the default is written back.
		Assert.Equal (1, PlayerPrefs.GetInt ("sound")); // unset: on, and saved
		audio.PlayTone (ToneType.yell);
		new GameObject ().AddComponent<PlayerAnimatorHelper> ().FootStep ();
		// Nothing plays until the sixth frame flushes the batch, which then plays in queue order.
		Assert.Empty (AndroidNativeAudio.PlayedPaths);
		EngineHost.Step (6);
		Assert.Equal (new[] { "sound/tone/yell.mp3", "sound/tone/footstep.mp3" }, AndroidNativeAudio.PlayedPaths);

		audio.PlayBgMusic ();
		// Track 1 plays bg0 and loops.
		ANAMusic.MusicTrack first = ANAMusic.Track (1);
		Assert.Equal (("sound/music/bg0.mp3", true, true), (first.Path, first.Playing, first.Looping));
		// Pausing the app pauses the track, and unpausing resumes it.
		audio.gameObject.SendMessage ("OnApplicationPause", true);
		Assert.False (first.Playing);
		audio.gameObject.SendMessage ("OnApplicationPause", false);
		Assert.True (first.Playing);
		audio.StopBgMusic ();
		Assert.False (first.Playing);

		HashSet<string> picked = new HashSet<string> ();
		// With seed 1, twenty resets pick more than one track.
		Random.InitState (1);
		for (int i = 0; i < 20; i++) {
			audio.ResetBgMusic ();
			audio.PlayBgMusic ();
			picked.Add (Assert.Single (ANAMusic.Tracks, track => track.Playing).Path);
			audio.StopBgMusic ();
		}
		Assert.True (picked.Count > 1);
	}

	[Fact]
	public void Job11_QuitConfirmation_EscapeOpensDialog_CancelCloses_OkQuits ()
	{
		StartGame ();
		QuitGameConfirmUIManager dialog = PressEscape ();
		Assert.Equal (Scene.UiRoot.transform, dialog.transform.parent);
		// Cancel destroys the dialog, seen after a step, and does not quit; OK then asks to quit
		// at once.
		dialog.cancelButton.onClick.Invoke ();
		EngineHost.Step ();
		Assert.True (dialog == null);
		Assert.False (EngineHost.QuitRequested);
		PressEscape ().okButton.onClick.Invoke ();
		Assert.True (EngineHost.QuitRequested);
	}

	[Fact]
	public void Job12_Camera_FitsBothFightersWithMargin_BoundsOnlyGrow ()
	{
		StartGame ();
		EngineHost.StepSeconds (1); // from then on the camera snaps to its target
		// Two units of margin beyond each fighter's furthest body part.
		float min = Scene.Player.GetMaxBodyPosition () - 2, max = Scene.Enemy.GetMaxBodyPosition () + 2;
		// Horizontal half-width seen per unit of distance: tan(30°) × 16/9 ≈ 0.577 × 1.778 ≈
		// 1.026. A 20-unit span therefore needs a distance of 10 / 1.026 ≈ 9.74.
		float halfWidthPerUnit = (float)System.Math.Tan (System.Math.PI / 6) * 16 / 9; // fov 60, 16:9
		Vector3 expected = new Vector3 ((min + max) / 2, 0, -(max - min) / 2 / halfWidthPerUnit);
		AssertNear (expected, Scene.MainCamera.transform.position);
		// Utility.CameraDistance equals that distance, to three places.
		Assert.Equal (-expected.z, Utility.CameraDistance, 3);
		// Moving the enemy inward leaves the camera where it was; moving it out to x = 10 pulls
		// the camera back by more than a unit.
		Scene.Enemy.transform.position = new Vector3 (2, -0.6f, 0);
		EngineHost.Step ();
		AssertNear (expected, Scene.MainCamera.transform.position);
		Scene.Enemy.transform.position = new Vector3 (10, -0.6f, 0);
		EngineHost.Step ();
		Assert.True (Scene.MainCamera.transform.position.z < expected.z - 1);
	}

	[Fact]
	public void Job13_Background_SetsShadowAndFootstep_StillInMainScene_ShadowRendersToMap ()
	{
		StartGame ();
		EngineHost.Step (10);
		// After ten frames the background has set DataCenter's shadow tilt, shadow height and
		// footstep tone.
		Assert.Equal ((85f, -9.5f, ToneType.footstep), (DataCenter.Instance.ShadowRotationX, DataCenter.Instance.ShadowPosition.y, DataCenter.Instance.footStepSound));
		ShadowScript shadow = Scene.ShadowScript;
		// Rotations are compared by where they send the up vector, which AssertNear checks within
		// 0.01.
		AssertNear (Quaternion.Euler (85, 180, 180) * Vector3.up, shadow.map.transform.localRotation * Vector3.up);
		RenderTexture texture = Assert.IsType<RenderTexture> (shadow.ShadowCamera.targetTexture);
		Assert.True (shadow.ShadowCamera.enabled && shadow.map.activeSelf);
		Assert.Same (texture, shadow.map.GetComponent<RawImage> ().texture);
		// Layer 9 gives 1 << 9 = 512. Layer 33 gives 2, the value 1 << 33 has for an int in C#,
		// whose shift count is taken mod 32.
		Assert.Equal (1 << 9, shadow.GetLayerMask (9).value);
		Assert.Equal (2, shadow.GetLayerMask (33).value);

		BackgroundManager background = Scene.BackgroundManager;
		// In the main scene the background is disabled and its layers stay put.
		Assert.False (background.enabled);
		Assert.Equal (0, background.layerArray3 [0].localPosition.x);
		// Enabled (as outside the main scene) the layers scroll; past -halfWidth a tile moves 2 × halfWidth right.
		background.enabled = true;
		// After 520 frames, layer 1's first tile sits near -2.6 and layer 3's has wrapped round to
		// about 10.1.
		EngineHost.Step (520);
		Assert.InRange (background.layerArray1 [0].localPosition.x, -2.61f, -2.59f);
		Assert.InRange (background.layerArray3 [0].localPosition.x, 10.0f, 10.2f);
	}

	[Fact]
	public void Job15_Chooser_PortraitPreviews_OkSavesCharacterWithFirstGunAndHat ()
	{
		StartGame ();
		int closed = 0;
		ChoseGunfighterManager chooser = OpenChooser (() => closed++);
		// Four characters are listed, each with its portrait from charactorPic.
		Assert.Equal (4, chooser.listTransform.childCount);
		Assert.Same (chooser.charactorPic [3], chooser.listTransform.GetChild (3).Find ("pic").GetComponent<Image> ().sprite);
		Assert.Equal (0, PreviewedCharacter (chooser)); // the saved one
		// Clicking an entry previews that character and moves the select frame under it, without
		// saving.
		chooser.listTransform.GetChild (2).GetComponent<Button> ().onClick.Invoke ();
		EngineHost.Step ();
		Assert.Equal (2, PreviewedCharacter (chooser));
		Assert.Equal (chooser.listTransform.GetChild (2), chooser.selectFrameTransform.parent);
		chooser.okButton.onClick.Invoke ();
		EngineHost.Step ();
		Assert.Equal (1, closed);
		Assert.True (chooser == null);
		// OK closes the chooser once, saves character 2 and marks only gun 2 and hat 2 in use.
		Assert.Equal (2, Profile.CreateProfile ("1").playerId);
		Shop shop = new Shop ();
		Assert.Equal (new[] { 2 }, Enumerable.Range (0, shop.gunList.Count).Where (i => shop.gunList [i].inuse == 1));
		Assert.Equal (new[] { 2 }, Enumerable.Range (0, shop.hatList.Count).Where (i => shop.hatList [i].inuse == 1));
	}

	[Fact]
	public void Job16_BonusStartScreen_ShowsNextRoundAndDetails_StartRunsCallback ()
	{
		StartGame ();
		// The current round is 4, so the screen shows 5.
		DataCenter.Instance.CurrentProfile.round = 4;
		int started = 0;
		BonusLevelStartUIManager screen = BonusLevelStartUIManager.Create (LevelType.ShootTheKnife, "Shoot the knives", () => started++);
		Assert.Equal (Scene.UiRoot.transform, screen.transform.parent);
		Assert.Equal (("5", "Shoot the knives"), (screen.bonusLevelNumberText.text, screen.bonusLevelDetailText.text));
		Assert.Equal (0, started);
		// The start callback runs synchronously, with no step.
		screen.startButton.onClick.Invoke ();
		Assert.Equal (1, started);
	}

	[Fact]
	public void Job19_Ads_AvailabilityWaitsForVideo_InterstitialAboutHalf_RewardWhenWatched ()
	{
		// Only the main scene is built, with no user data yet.
		Scene.BuildMainScene ();
		GameObject videoButton = new GameObject ("video_button");
		videoButton.SetActive (false);
		Scene.AdsManager.StartCoroutine (Scene.AdsManager.IsReardAdsAvailable (videoButton));
		Assert.False (videoButton.activeSelf); // no video before AdsManager starts
		DataCenter.Instance.InitUserData ("1");
		DataCenter.Instance.RefreshDifficulty ();
		Scene.BuildFighters (0, 1);
		AdvertisementHost.UnreadyPlacements.Add ("rewardedVideo"); // another placement's video is no reward
		// The button stays off while rewardedVideo is unready and comes on within 0.6 s once it is
		// ready again.
		EngineHost.StepSeconds (0.6f);
		Assert.False (videoButton.activeSelf);
		AdvertisementHost.UnreadyPlacements.Clear ();
		EngineHost.StepSeconds (0.6f);
		Assert.True (videoButton.activeSelf);

		Random.InitState (7);
		// With seed 7, 200 requests show an interstitial between 70 and 130 times.
		for (int i = 0; i < 200; i++) {
			Scene.AdsManager.RequestInterstitial ();
		}
		EngineHost.Step ();
		Assert.InRange (InterstitialAd.ShownCount, 70, 130);

		int rewarded = 0;
		// The stub answers on the next step through EngineHost.Later, and its default result pays
		// once.
		Scene.AdsManager.ShowRewardAds (() => rewarded++);
		EngineHost.Step ();
		Assert.Equal (1, rewarded);
		Assert.Equal ("rewardedVideo", Assert.Single (AdvertisementHost.ShownPlacements));
	}

	[Fact]
	public void Job20_Purchases_OwnedConsumedAtStart_ConfirmedPurchasePaysSavesAndTurnsAdsOff ()
	{
		GoogleIABManager.purchaseSucceeded (Bundle + "product1"); // owned from an earlier session
		StartGame ();
		EngineHost.Step (2); // billing supported, then the inventory answer
		Assert.Equal (new[] { Bundle + "product1" }, GoogleIAB.ConsumedProducts);
		int called = 0;
		DataCenter.Instance.buyLivesCallback = () => called++;
		GoogleIABManager.purchaseSucceeded (Bundle + "product3");
		// The saved profile holds the pay, ShowAdsKey is set, product3 is consumed after product1,
		// and the buy-lives callback has run once.
		Profile saved = Profile.CreateProfile ("1");
		Assert.Equal ((6000, 25), (saved.coin, saved.lives));
		Assert.True (PlayerPrefs.HasKey (AdsManager.ShowAdsKey));
		Assert.Equal (new[] { Bundle + "product1", Bundle + "product3" }, GoogleIAB.ConsumedProducts);
		Assert.Equal (1, called);
	}

	[Fact]
	public void Job21_SignIn_AnalyticsStarted_PlayGamesActivated_NotSignedIn ()
	{
		StartGame ();
		Assert.Equal (("YOUR_UMENG_APP_KEY", "Google Play"), (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId));
		Assert.IsType<GooglePlayGames.PlayGamesPlatform> (Social.Active);
		EngineHost.Step ();
		// No sign-in completes within a frame.
		Assert.False (Social.localUser.authenticated);
	}

	[Fact]
	public void Sound_ToneQueuedTwiceInBatch_PlaysOnce_AndAgainNextBatch ()
	{
		StartGame ();
		for (int batch = 1; batch <= 2; batch++) {
			Scene.AudioManager.PlayTone (ToneType.headhit1);
			Scene.AudioManager.PlayTone (ToneType.headhit1);
			EngineHost.Step (6);
			// The count is cumulative: one play after the first batch and two after the second, so
			// a repeat within a batch is dropped but the next batch plays the tone again.
			Assert.Equal (batch, AndroidNativeAudio.PlayedPaths.Count (path => path == "sound/tone/headhit1.mp3"));
		}
	}

	[Fact]
	public void Sound_OffInPlayerPrefs_NothingPlays_UntilSwitchedOn ()
	{
		// Sound is off before start, so no tone or track plays.
		PlayerPrefs.SetInt ("sound", 0);
		StartGame ();
		AudioManager audio = Scene.AudioManager;
		audio.PlayTone (ToneType.yell);
		audio.PlayBgMusic ();
		EngineHost.Step (6);
		Assert.Empty (AndroidNativeAudio.PlayedPaths);
		Assert.DoesNotContain (ANAMusic.Tracks, track => track.Playing);
		// Switching sound on starts track 1 at once, and switching it off stops it, with no step.
		audio.SoundStatus = true;
		Assert.True (ANAMusic.Track (1).Playing);
		audio.SoundStatus = false;
		Assert.False (ANAMusic.Track (1).Playing);
	}

	[Fact]
	public void Camera_BottleOnTreeRound_StaysAtZMinus30 ()
	{
		StartGame (LevelType.ShootTheBottleOnTree);
		EngineHost.StepSeconds (1.5f);
		// The bottle-on-tree round keeps the camera at z -30 whatever the fighters do.
		AssertNear (new Vector3 (0, 0, -30), Scene.MainCamera.transform.position);
		Assert.Equal (30, Utility.CameraDistance);
	}

	[Fact]
	public void Chooser_Back_ClosesWithoutSaving ()
	{
		StartGame ();
		int closed = 0;
		ChoseGunfighterManager chooser = OpenChooser (() => closed++);
		// Picking character 3 and then Back closes the chooser once but saves nothing: playerId
		// stays 0 and no gun is in use.
		chooser.listTransform.GetChild (3).GetComponent<Button> ().onClick.Invoke ();
		chooser.backButton.onClick.Invoke ();
		EngineHost.Step ();
		Assert.Equal (1, closed);
		Assert.True (chooser == null);
		Assert.Equal (0, Profile.CreateProfile ("1").playerId);
		Assert.DoesNotContain (new Shop ().gunList, gun => gun.inuse == 1);
	}

	[Fact]
	public void Ads_RewardedVideoSkippedOrFailed_PaysNothing ()
	{
		StartGame ();
		int rewarded = 0;
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			// Each result is shown and answered on the next step, but neither pays.
			AdvertisementHost.NextResult = result;
			Scene.AdsManager.ShowRewardAds (() => rewarded++);
			EngineHost.Step ();
		}
		Assert.Equal (2, AdvertisementHost.ShownPlacements.Count);
		Assert.Equal (0, rewarded);
	}

	[Fact]
	public void Ads_TurnedOff_NoInterstitialWhateverTheDraw ()
	{
		StartGame ();
		// A new AdsManager's Start reads the setting, hence the step before the 100 requests.
		Scene.AdsManager.SetDontShowAds ();
		AdsManager ads = new GameObject ("AdsManager").AddComponent<AdsManager> ();
		EngineHost.Step (); // its Start reads the setting
		for (int i = 0; i < 100; i++) {
			ads.RequestInterstitial ();
		}
		EngineHost.Step ();
		Assert.Equal (0, InterstitialAd.ShownCount);
	}

	[Fact]
	public void Purchase_NotConfirmedByStore_AddsNothingButCallsBack ()
	{
		StartGame ();
		int called = 0;
		DataCenter.Instance.buyLivesCallback = () => called++;
		// Neither coins nor lives change, in memory or saved; ads stay on and nothing is consumed,
		// yet the callback still runs once.
		DataCenter.Instance.BuyProduct (Bundle + "product7");
		EngineHost.Step (3);
		Profile saved = Profile.CreateProfile ("1");
		Assert.Equal ((0, 5), (saved.coin, saved.lives));
		Assert.Equal ((0, 5), (DataCenter.Instance.CurrentProfile.coin, DataCenter.Instance.CurrentProfile.lives));
		Assert.False (PlayerPrefs.HasKey (AdsManager.ShowAdsKey));
		Assert.Empty (GoogleIAB.ConsumedProducts);
		Assert.Equal (1, called);
	}

	QuitGameConfirmUIManager PressEscape ()
	{
		// The key press is acted on during the step, after which exactly one dialog must exist
		// under UiRoot.
		EngineHost.PressKey (KeyCode.Escape);
		EngineHost.Step ();
		return Assert.Single (Scene.UiRoot.transform.GetComponentsInChildren<QuitGameConfirmUIManager> ());
	}

	ChoseGunfighterManager OpenChooser (System.Action closed)
	{
		// Create adds the chooser; one step later exactly one must be under UiRoot.
		ChoseGunfighterManager.Create (closed);
		EngineHost.Step ();
		return Assert.Single (Scene.UiRoot.transform.GetComponentsInChildren<ChoseGunfighterManager> ());
	}

	// Character i wears hat i.
	static int PreviewedCharacter (ChoseGunfighterManager chooser)
	{
		return Assert.Single (chooser.chractorRoot.GetComponentsInChildren<HatComponent> ()).hatId;
	}

	static void AssertNear (Vector3 expected, Vector3 actual)
	{
		// Passes when the vectors are less than 0.01 units apart; the message shows both.
		Assert.True ((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}
}
