/*
 * A thrown knife that reacts to what it hits. On a player body it hands itself and its velocity to
 * that player's Hit. On the ground it switches to its stuck sprite, stops moving and snaps to a
 * fixed height. When struck by a player bullet it breaks, scores and plays a tone.
 */
using UnityEngine;

public class Knife : Bullet
{
    public Sprite knife2;
    void Start()
    {
        
    }
    

    public override void Shooted()
    {
        DataCenter.Instance.playerController.BulletShootBottleCount++;
        BreakUp();
        DataCenter.Instance.playerController.AddCoinAndXp(Utility.KnifeShootAward, transform.position);

        int r = Random.Range(0, 3);//随机停留时的声音
        // r is 0 to 2, so one of three consecutive tones starting at 112 is picked.
        ToneType t = (ToneType)(r + 112);
        AudioManager.Instance.PlayTone(t);
    }

    public void BreakUp()
    {
        EffectManager.Instance.PlayEffect(EffectManager.EffectType.KnifeShoot, null, transform.position, Quaternion.identity);
        rigidBody.velocity = Vector2.zero;
        MainGameUIManager.Instance.UpdateDuelStatus();
    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        int layer = collider.gameObject.layer;
        //打到身体
        if (layer == Utility.PlayerBodyLayerId)
        {
            PlayerController player = collider.transform.root.GetComponent<PlayerController>();
            if (player != null)
            {
                player.Hit(collider.transform, this, rigidBody.velocity);
            }
        }
        //打到地面或桌面
        else if (layer == Utility.GroundLayerId)
        {
            GetComponent<SpriteRenderer>().sprite = knife2;
            // Kinematic, so physics no longer moves the knife after it lands.
            rigidBody.isKinematic = true;
            transform.localRotation = Quaternion.identity;
            transform.localPosition = new Vector3(transform.localPosition.x, -2.64f, 0);
            MainGameUIManager.Instance.UpdateDuelStatus();
        }
        //被子弹打中
        else if(layer == Utility.BulletPlayerId)
        {
            Shooted();
            Destroy(collider.gameObject);
        }
    }
}
