/*
 * Wraps one pooled particle effect. Init caches the ParticleSystem, deactivates the object,
 * records its pool queue and optionally enqueues it. Play activates and starts it and schedules
 * End after the duration. End stops it, deactivates it, returns it to the queue and moves it under
 * DataCenter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParticleWrapper : MonoBehaviour
{

	private ParticleSystem particle;
	private float duration;
	private Queue<ParticleWrapper> queue;

	public void Init (Queue<ParticleWrapper> pQueue, bool enqueue = false)
	{
		particle = gameObject.GetComponent<ParticleSystem> ();
		gameObject.SetActive (false);
		queue = pQueue;
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[100];
		particle.GetParticles (particles);
		if (enqueue) {
			queue.Enqueue (this);
		}
	}

	public void SetDuration (float d)
	{
		duration = d;
	}

	public void Play (Vector3 position)
	{
		gameObject.SetActive (true);
		particle.gameObject.transform.position = position;
		particle.Play ();
		// End runs after duration seconds; if SetDuration was never called, the duration is 0.
		Invoke ("End", duration);
	}

	public void End ()
	{
		particle.Stop ();
		gameObject.SetActive (false);
		queue.Enqueue (this);
		transform.SetParent (DataCenter.Instance.transform);
	}
}
