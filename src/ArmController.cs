/*
 * Stores the bullet count and firing interval copied from a Gun by SetGunDetail, and turns its arm
 * object back on.
 */
using UnityEngine;

public class ArmController : MonoBehaviour
{
    [HideInInspector]
    public int bulletCount;
    [HideInInspector]
    public float interval;

    public void SetGunDetail(Gun gun)
    {
        bulletCount = gun.bulletCount;
        interval = gun.interval;
    }

    public void SetActive()
    {
        gameObject.SetActive(true);
    }
}
