/*
 * Drives a shootable bird. Fly starts timed upward impulses, and hitting it with a player bullet
 * kills it and updates counts and rewards. Ground contact plays a landing sound.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
    public Rigidbody2D rgd2d;

    private bool isDead = false;
    public void Fly() {

        // A random start of 0 to 0.5 seconds keeps birds from flapping in sync.
        var r = Random.Range(0f, 0.5f);

        Invoke("AnimatorEnable", r);
        // Flaps every 0.5 seconds until Shoot cancels it.
        InvokeRepeating("BirdFly", r, 0.5f);
    }

    void AnimatorEnable()
    {
        GetComponent<Animator>().enabled = true;
        rgd2d.isKinematic = false;
    }

    void BirdFly() {
        rgd2d.AddForce(new Vector2(-0.6f, 7.04f), ForceMode2D.Impulse);

        // Integer Random.Range excludes its maximum, so this picks one of four tones starting at
        // birdfly1.
        var index = Random.Range(0, 4);

        var tone = (ToneType)(index + (int)ToneType.birdfly1);

        AudioManager.Instance.PlayTone(tone);

        AudioManager.Instance.PlayTone(ToneType.birdsing);
    }

    void OnCollisionEnter2D(Collision2D collider) {
        int layer = collider.gameObject.layer;
        if (layer == Utility.BulletPlayerId)
        {
            // isDead prevents a second kill from counting twice, yet every hitting bullet is still
            // destroyed.
            if (!isDead)
            {
                Shoot();
            }
            Destroy(collider.gameObject);
        }else if(layer == Utility.GroundLayerId)
        {
            var index = Random.Range(0, 2);

            var tone = (ToneType)(index + (int)ToneType.birdground1);

            AudioManager.Instance.PlayTone(tone);
        }
    }

    void Shoot()
    {
        DataCenter.Instance.playerController.BulletShootBottleCount++;

        MainGameUIManager.Instance.birdCount--;

        GetComponent<Animator>().Play("bird_died");

        // Freeing rotation lets the dead bird tumble as it falls.
        rgd2d.freezeRotation = false;

        CancelInvoke("BirdFly");

        isDead = true;

        MainGameUIManager.Instance.UpdateDuelStatus();

        DataCenter.Instance.playerController.AddCoinAndXp(Utility.BirdShootAward,transform.position);
    }
}
