using UnityEngine;

/// <summary>
/// Root of a fighter: its blood, its score keeping and the hits on its parts.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public PlayerType playerType;
    public SkeletonType skeletonType;
    public BodyComponent bodyComponent;
    public HingeJoint2D bodyJoint;
    public HingeJoint2D headJoint;
    public ArmController backArmController;
    public SkeletonType SkType { get { return skeletonType; } }

    [HideInInspector]
    public float BloodCount = Utility.BloodCount;
    public bool IsDead { get { return BloodCount <= 0; } }
    [HideInInspector]
    public bool achieveHeadShot;
    [HideInInspector]
    public int BulletShootBottleCount;
    [HideInInspector]
    public bool TouchEnable = true;

    void Awake()
    {
        if (playerType == PlayerType.Player)
        {
            DataCenter.Instance.playerController = this;
        }
        else
        {
            DataCenter.Instance.enemyController = this;
        }
    }

    /// <summary>
    /// The hit part takes the shot and the bullet's velocity as an impulse; the bullet is removed.
    /// </summary>
    public void Hit(Transform part, Bullet bullet, Vector2 velocity)
    {
        part.GetComponent<BodyComponent>().Shooted(bullet.transform);
        part.GetComponent<Rigidbody2D>().AddForce(velocity, ForceMode2D.Impulse);
        Destroy(bullet.gameObject);
    }

    /// <summary>
    /// XP beyond the current level's need carries on into the next level.
    /// </summary>
    public void AddCoinAndXp(int count, Vector3 position)
    {
        Profile profile = DataCenter.Instance.CurrentProfile;
        profile.coin += count;
        profile.currentXp += count;
        profile.SaveCoinAndXp();
        EffectManager.Instance.PlayCoinBurst(count, position);
        if (profile.userLevel < Utility.MAX_USER_LEVEL - 1)
        {
            int levelXp = DataCenter.Instance.userLevelValue[profile.userLevel];
            if (profile.currentXp >= levelXp)
            {
                profile.currentXp -= levelXp;
                profile.userLevel++;
                profile.SaveUserLevelAndXp();
            }
        }
    }

    public void AddKnife(Transform wound, int sortingOrder, bool back)
    {
        GameObject knife = new GameObject();
        knife.transform.SetParent(wound);
        knife.transform.localPosition = Vector3.zero;
        knife.transform.localScale = Vector3.one;
        knife.transform.localRotation = Quaternion.identity;
        SpriteRenderer spr = knife.AddComponent<SpriteRenderer>();
        spr.sprite = DataCenter.Instance.knifeHalfSprite;
        spr.sortingOrder = sortingOrder + 1;
        spr.flipX = back;
    }

    public void ShotYell()
    {
        AudioManager.Instance.PlayTone(ToneType.yell);
    }

    /// <summary>
    /// The x of the part farthest out on the fighter's own side: the smallest for the player, the
    /// largest for the enemy.
    /// </summary>
    public float GetMaxBodyPosition()
    {
        BodyComponent[] parts = GetComponentsInChildren<BodyComponent>();
        float result = playerType == PlayerType.Player ? float.MaxValue : float.MinValue;
        for (int i = 0; i < parts.Length; i++)
        {
            float x = parts[i].transform.position.x;
            if (playerType == PlayerType.Player ? x < result : x > result)
            {
                result = x;
            }
        }
        return result;
    }

    public void FirstPlaySet()
    {
        GetComponentInChildren<GunComponent>().FirstSet();
        GetComponentInChildren<HatComponent>().FirstSet();
    }

    public void ShowOnSelectCharactorUI()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingLayerID = Utility.GunFighterInUISortingLayer;
        }
    }

    /// <summary>
    /// Their Start then keeps the prefab's sprites.
    /// </summary>
    public void OnChoseGunFighter()
    {
        GetComponentInChildren<GunComponent>().isChoseCharactor = true;
        GetComponentInChildren<HatComponent>().isChoseCharactor = true;
    }
}
