/*
 * Plays short sound effects and looping background music through Android native audio plugins, and
 * exposes itself through the static Instance. Callers ask for tones with PlayTone, which queues
 * each tone type at most once. Update empties that queue every sixth frame and clears each tone's
 * flag so it can be queued again. Start reads the saved sound setting, then loads every tone clip
 * and five music tracks. PlayBgMusic, StopBgMusic and ResetBgMusic act on the track at
 * bgMusicIndex, and soundStatus gates both tones and music.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance;
	/// <summary>
	/// Tones requested since the last flush; toneQueueIndex is the count of slots in use, and
	/// PlayTone writes at that index.
	/// </summary>
	private ToneType[] toneQueue = new ToneType[20];
	private int toneQueueIndex = 0;
	/// <summary>
	/// One flag per tone, indexed by (int)ToneType; 1 means the tone is already queued, so later
	/// requests in the same window are dropped.
	/// </summary>
	private int[] toneFlagArray;
	private int[] toneIdArray;
	private int[] bgMusicIdArray;
	private int bgMusicIndex = 0;
	/// <summary>
	/// Read from PlayerPrefs in InitSoundStatus; while false, PlayTone and PlayBgMusic return at
	/// once.
	/// </summary>
	private bool soundStatus;

	void Awake ()
	{
		Instance = this;
	}

	void OnDestroy ()
	{
		Instance = null;
	}

	void Start ()
	{
		InitSoundStatus ();
		AndroidNativeAudio.makePool (10);
		// Every ToneType passed to PlayTone must cast to a value below toneLimit, because both
		// tone arrays are sized by it.
		int toneLimit = 122;
		toneIdArray = new int[toneLimit];
		toneFlagArray = new int[toneLimit];
		bgMusicIdArray = new int[5];
		for (int i = 0; i < toneLimit; i++) {
			// The file name comes from casting the index to ToneType, so each clip file is named
			// after its enum member.
			this.toneIdArray [i] = AndroidNativeAudio.load ("sound/tone/" + (ToneType)(i) + ".mp3", false);
		}
		for (int i = 0; i < this.bgMusicIdArray.Length; i++) {
			// Loads bg0.mp3 through bg4.mp3, each at volume 0.5 and not playing in the background.
			this.bgMusicIdArray [i] = ANAMusic.load ("sound/music/bg" + i + ".mp3");
			ANAMusic.setPlayInBackground (this.bgMusicIdArray [i], false);
			ANAMusic.setVolume (this.bgMusicIdArray [i], 0.5f, -1);
		}
	}

	void Update ()
	{
		// Flushing every sixth frame batches requests, so at 60 fps each tone can play at most
		// about ten times a second.
		if (Time.frameCount % 6 == 0) {
			for (int i = 0; i < this.toneQueueIndex; i++) {
				ToneType t = this.toneQueue [i];
				AndroidNativeAudio.play (this.toneIdArray [(int)t], 1.0f, -1, 1, 0, 1.0f);
				this.toneFlagArray [(int)t] = 0;
			}
			this.toneQueueIndex = 0;
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// On Android the back button arrives as Escape.
			QuitGameConfirmUIManager.Create ();
		}

	}

	public void PlayBgMusic ()
	{
		if (!soundStatus) {
			return;
		}
		ANAMusic.seekTo (this.bgMusicIdArray [this.bgMusicIndex], 0);
		ANAMusic.setLooping (this.bgMusicIdArray [this.bgMusicIndex], true);
		ANAMusic.play (this.bgMusicIdArray [this.bgMusicIndex]);
	}

	public void StopBgMusic ()
	{
		if (this.bgMusicIdArray != null) {
			ANAMusic.pause (this.bgMusicIdArray [this.bgMusicIndex]);
		}
	}

	public void ResetBgMusic ()
	{
		if (this.bgMusicIdArray != null) {
			// The integer Range excludes its upper bound, so this picks a track from 0 to 4.
			this.bgMusicIndex = UnityEngine.Random.Range (0, this.bgMusicIdArray.Length);
		}
	}

	public void PlayTone (ToneType type)
	{
		if (!soundStatus) {
			return;
		}
		if (this.toneFlagArray [(int)type] == 0) {
			this.toneQueue [this.toneQueueIndex] = type;
			this.toneFlagArray [(int)type] = 1;
			this.toneQueueIndex++;
		}
	}

	public bool SoundStatus {
		set {
			// Only the in-memory flag and music state change; the "sound" preference keeps its
			// stored value.
			this.soundStatus = value;
			if (this.soundStatus) {
				Instance.PlayBgMusic ();
			} else {
				Instance.StopBgMusic ();
			}
		}
		get {
			return soundStatus;
		}
	}

	private void InitSoundStatus ()
	{
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt ("sound", 1);
			this.soundStatus = true;
		} else {
			// Any nonzero stored value counts as sound on.
			this.soundStatus = PlayerPrefs.GetInt ("sound") == 0 ? false : true;
		}
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			ANAMusic.pauseAll ();
		} else {
			// Music resumes after a pause only when sound is on.
			if (soundStatus == true) {
				ANAMusic.resumeAll ();
			}
		}
	}
}
