/*
 * Pools particle effects. Each EffectType has a queue of ParticleWrapper objects in
 * effectDictionary. Start preloads five of every type except CoinBurst. Each play method takes a
 * pooled wrapper or creates one on demand, positions it and starts it. A wrapper puts itself back
 * in its queue when its duration ends. The prefab and duration arrays are indexed by the enum
 * value, so their order must follow EffectType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{
	public enum EffectType
	{
		Bullet_SoftGround,
		Pistol_Shoot,
		HeadShootBloodDirectional,
		HeadShootBloodOmni,
		BodyShootBlood,
		CoinBurst,
		BottleBroken,
		KnifeShoot,
		AppleBroken,
	}

	public static EffectManager Instance;

	/// <summary>
	/// This needs an entry for every EffectType that is played, at the index of its enum value.
	/// </summary>
	public float[] effectDurationArray;

	public ParticleWrapper[] effectPrefabArray;

	private Dictionary<EffectType, Queue<ParticleWrapper>> effectDictionary = new Dictionary<EffectType, Queue<ParticleWrapper>> ();
	/// <summary>
	/// Five per type across eight types makes 40 preloaded wrappers.
	/// </summary>
	private static int PreloadEffectCapacity = 5;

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
		for (int i = 0; i < PreloadEffectCapacity; i++) {
			MakeEffectWrapper (EffectType.Bullet_SoftGround, true);
			MakeEffectWrapper (EffectType.Pistol_Shoot, true);
			MakeEffectWrapper (EffectType.HeadShootBloodDirectional, true);
			MakeEffectWrapper (EffectType.HeadShootBloodOmni, true);
			MakeEffectWrapper (EffectType.BodyShootBlood, true);
			MakeEffectWrapper (EffectType.BottleBroken, true);
			MakeEffectWrapper (EffectType.KnifeShoot, true);
			MakeEffectWrapper (EffectType.AppleBroken, true);
		}
	}

	/// <summary>
	/// The queue is created on first use. Preloaded wrappers are enqueued here; wrappers made on
	/// demand go straight to the caller and join the queue only when they end.
	/// </summary>
	private ParticleWrapper MakeEffectWrapper (EffectType et, bool enqueue = false)
	{
		ParticleWrapper prefab = null;
		// This default is always replaced by the array value.
		float duration = 3;
		Queue<ParticleWrapper> queue = null;
		if (effectDictionary.ContainsKey (et)) {
			queue = effectDictionary [et];
		} else {
			queue = new Queue<ParticleWrapper> ();
			effectDictionary.Add (et, queue);
		}
		prefab = effectPrefabArray [(int)et];
		duration = effectDurationArray [(int)et];
		ParticleWrapper part = Instantiate (prefab);
		part.transform.SetParent (transform);
		part.transform.localScale = Vector3.one;
		part.Init (queue, enqueue);
		part.SetDuration (duration);
		return part;
	}

	public GameObject PlayEffect (EffectType eType, Transform parent, Vector3 position, Quaternion rotation)
	{
		Queue<ParticleWrapper> queue = null;
		ParticleWrapper part;
		if (effectDictionary.ContainsKey (eType)) {
			queue = effectDictionary [eType];
		}
		if (queue != null && queue.Count > 0) {
			part = queue.Dequeue ();
		} else {
			part = MakeEffectWrapper (eType);
		}
		// PlayEffect reparents to the caller's transform; ParticleWrapper.End moves it back under
		// DataCenter.
		part.transform.SetParent (parent);
		part.transform.rotation = rotation;
		part.Play (position);
		return part.gameObject;
	}

	public void PlayShootEffect (EffectType eType, Vector3 position, Quaternion rotation)
	{
		// A random shot tone from 92 to 100 is queued with each shot effect.
		ToneType toneType = (ToneType)(Random.Range (0, 9) + 92);
		AudioManager.Instance.PlayTone (toneType);

		Queue<ParticleWrapper> queue = null;
		ParticleWrapper part;
		if (effectDictionary.ContainsKey (eType)) {
			queue = effectDictionary [eType];
		}
		if (queue != null && queue.Count > 0) {
			part = queue.Dequeue ();
		} else {
			part = MakeEffectWrapper (eType);
		}
		// Unlike PlayEffect, this keeps the wrapper's current parent.
		part.transform.rotation = rotation;
		part.Play (position);
	}

	public void PlayCoinBurst (int coinCount, Vector3 position)
	{
		Queue<ParticleWrapper> queue = null;
		ParticleWrapper part;
		if (effectDictionary.ContainsKey (EffectType.CoinBurst)) {
			queue = effectDictionary [EffectType.CoinBurst];
		}
		if (queue != null && queue.Count > 0) {
			part = queue.Dequeue ();
		} else {
			part = MakeEffectWrapper (EffectType.CoinBurst);
		}
		// CoinBurst is not preloaded, so the first call always creates a new wrapper.
		ParticleSystem particle = part.GetComponent<ParticleSystem> ();
		ParticleSystem.Burst burst = new ParticleSystem.Burst ();
		// Equal min and max emit exactly coinCount particles at time 0; the short cast wraps
		// counts above 32767.
		burst.minCount = (short)coinCount;
		burst.maxCount = (short)coinCount;
		burst.time = 0;
		particle.emission.SetBursts (new ParticleSystem.Burst[] { burst });
		part.Play (position);
	}
}
