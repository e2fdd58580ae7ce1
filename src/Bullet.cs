using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody2D rigidBody;

    /// <summary>
    /// The hit is handled during the collision, so the current position is where it hit.
    /// </summary>
    public Vector3 GetBulletHitPosition()
    {
        return transform.position;
    }

    public virtual void Shooted()
    {
    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        int layer = collider.gameObject.layer;
        if (layer == Utility.PlayerBodyLayerId || layer == Utility.EnemyBodyLayerId)
        {
            PlayerController player = collider.transform.root.GetComponent<PlayerController>();
            if (player != null)
            {
                player.Hit(collider.transform, this, rigidBody.velocity);
            }
        }
    }
}
