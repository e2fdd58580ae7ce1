/*
 * Handles collisions of a blood particle system. At the first collision point it spawns a new
 * unparented sprite object with a random scale from 0.3 to 0.7. The sprite is one of three
 * ground-blood images on the "blood" sorting layer. It then queues a random tone: 98–102 for head
 * blood, 95–97 otherwise.
 */
using UnityEngine;

public class BloodParticleManager : MonoBehaviour
{
	private ParticleSystem part;
	private ParticleCollisionEvent[] collisionEvents;
	public bool isHead;

	void Start ()
	{
		part = GetComponent<ParticleSystem> ();
		// Only element 0 is read, so extra events from one collision are ignored.
		collisionEvents = new ParticleCollisionEvent[200];
	}

	void OnParticleCollision (GameObject other)
	{
		part.GetCollisionEvents (other, collisionEvents);
		Vector3 hitPos = collisionEvents [0].intersection;
		GameObject spriteRoot = new GameObject ();
		spriteRoot.transform.localScale = Vector3.one * Random.Range (0.3f, 0.7f);
		spriteRoot.transform.position = hitPos;
		SpriteRenderer spr = spriteRoot.AddComponent<SpriteRenderer> ();
		int randomIndex = Random.Range (0, 3);
		switch (randomIndex) {
		case 0:
			spr.sprite = DataCenter.Instance.bloodGround1;
			break;
		case 1:
			spr.sprite = DataCenter.Instance.bloodGround2;
			break;
		case 2:
			spr.sprite = DataCenter.Instance.bloodGround3;
			break;
		}
		spr.sortingLayerName = "blood";
		ToneType toneType;
		if (isHead) {
			toneType = (ToneType)(Random.Range (0, 5) + 98);
		} else {
			toneType = (ToneType)(Random.Range (0, 3) + 95);
		}
		AudioManager.Instance.PlayTone (toneType);
	}
}
