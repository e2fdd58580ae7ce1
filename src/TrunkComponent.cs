/*
 * Puts bullet wounds on the trunk. The hit angle around the part's pivot falls in one of six
 * 60-degree sectors, each sector selects one of six preset spots and sprites (Blood1 to Blood6),
 * and AddWound hangs the sprite there as a child object. Shooted also lowers the owner's
 * BloodCount, grants coin and XP for Enemy hits, and appends a Wound record to woundList, which
 * Start replays without effects. For Me, the sector-to-spot order is reversed and the spots are
 * mirrored in x.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrunkComponent : BodyComponent
{


    public SpriteRenderer bodyArmorSpriteRenderer;


    /// <summary>
    /// Wound sprites, one per spot from Blood1 to Blood6, filled in Start.
    /// </summary>
    private Sprite blood1;
    private Sprite blood2;
    private Sprite blood3;
    private Sprite blood4;
    private Sprite blood5;
    private Sprite blood6;

    /// <summary>
    /// Shooted's sectors pick from Blood1 to Blood6 and AddWound has cases for those. The int
    /// value, 6 to 11 for those members, is stored in Wound.woundLevel and cast back in Start.
    /// </summary>
    private enum TrunkWoundType
    {
        Front1,
        Front2,
        Front3,
        Back1,
        Back2,
        Back3,
        Blood1,
        Blood2,
        Blood3,
        Blood4, 
        Blood5,
        Blood6,

    }

    /// <summary>
    /// The sectors are [0, 60), [60, 120) and so on up to [300, 360), closed at the lower edge,
    /// unlike the limb bands.
    /// </summary>
    private float angle1 = 0;
    private float angle2 = 60;
    private float angle3 = 120;
    private float angle4 = 180;
    private float angle5 = 240;
    private float angle6 = 300;
    private float angle7 = 360;


    //刀相关位置
    Vector3 position_man_1 = new Vector3(-0.112f, 0.273f, 0);
    Vector3 position_man_2 = new Vector3(-0.124f, -0.047f, 0);
    Vector3 position_man_3 = new Vector3(-0.169f, -0.441f, 0);
    Vector3 position_man_4 = new Vector3(0.164f, -0.549f, 0);
    Vector3 position_man_5 = new Vector3(0.206f, -0.113f, 0);
    Vector3 position_man_6 = new Vector3(0.246f, 0.275f, 0);
    /// <summary>
    /// Man spots indexed by Blood number: spots 1 to 3 lie at negative x, 4 to 6 at positive x, and
    /// none is rotated.
    /// </summary>
    Vector3 rotation_man_1 = Vector3.zero;
    Vector3 rotation_man_2 = Vector3.zero;
    Vector3 rotation_man_3 = Vector3.zero;
    Vector3 rotation_man_4 = Vector3.zero;
    Vector3 rotation_man_5 = Vector3.zero;
    Vector3 rotation_man_6 = Vector3.zero;


    //刀相关位置
    Vector3 position_woman_1 = new Vector3(-0.233f, 0.263f, 0);
    Vector3 position_woman_2 = new Vector3(-0.156f, -0.079f, 0);
    Vector3 position_woman_3 = new Vector3(-0.100f, -0.450f, 0);
    Vector3 position_woman_4 = new Vector3(0.051f, -0.435f, 0);
    Vector3 position_woman_5 = new Vector3(0.071f, -0.127f, 0);
    Vector3 position_woman_6 = new Vector3(0.190f, 0.275f, 0);
    /// <summary>
    /// Woman rotations; for Me each becomes 360 minus z, e.g. 350 becomes 10 and 26.28 becomes
    /// 333.72.
    /// </summary>
    Vector3 rotation_woman_1 = new Vector3(0, 0 ,350);
    Vector3 rotation_woman_2 = Vector3.zero;
    Vector3 rotation_woman_3 = new Vector3(0, 0, 9.13f);
    Vector3 rotation_woman_4 = new Vector3(0, 0, 26.28f);
    Vector3 rotation_woman_5 = new Vector3(0, 0, 352);
    Vector3 rotation_woman_6 = new Vector3(0, 0, 342);



    // Use this for initialization
    void Start()
    {
        // Blood4 to Blood6 take the back sprites in reverse order, so Blood4 shows bloodTrunkBack3
        // and Blood6 shows bloodTrunkBack1.
        blood1 = DataCenter.Instance.bloodTrunkFront1;
        blood2 = DataCenter.Instance.bloodTrunkFront2;
        blood3 = DataCenter.Instance.bloodTrunkFront3;
        blood4 = DataCenter.Instance.bloodTrunkBack3;
        blood5 = DataCenter.Instance.bloodTrunkBack2;
        blood6 = DataCenter.Instance.bloodTrunkBack1;

        InitWoundList();


        for (int i = 0; i < woundList.Count; i++)
        {
            Wound wd = woundList[i];
            // Matching entries are cast back to their stored spot and drawn with no effect or
            // knife.
            if (wd.bodyType == bodyType)
            {
                AddWound((TrunkWoundType)wd.woundLevel, false);
            }
        }
    }



    public override void Shooted(Transform bulletTransform)
    {
        playerController.BloodCount -= Utility.BloodTrunkShoot;

        // Only Enemy hits grant coin and XP.
        if (playerController.playerType == PlayerType.Enemy)
        {
            playerController.AddCoinAndXp(Utility.TrunkShootAward, transform.position);
        }

        // The hit point is taken into local space, so the angle follows the trunk's own rotation.
        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition());

        // e.g. a hit at local (-1, -1, 0) gives 135.
        float angle = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;

        // Fallback value, kept if the angle falls in no sector.
        TrunkWoundType twt = TrunkWoundType.Front1;

        // Sector k (1 to 6) gives Blood k for the Enemy and Blood 7-k for Me; e.g. 135 lies in
        // [120, 180), so the Enemy gets Blood3 and Me gets Blood4.
        if (angle >= angle1 && angle < angle2)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                twt = TrunkWoundType.Blood1;
            }
            else
            {
                twt = TrunkWoundType.Blood6;
            }
        }
        else if (angle >= angle2 && angle < angle3)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                twt = TrunkWoundType.Blood2;
            }
            else
            {
                twt = TrunkWoundType.Blood5;
            }
        }
        else if (angle >= angle3 && angle < angle4)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                twt = TrunkWoundType.Blood3;
            }
            else
            {
                twt = TrunkWoundType.Blood4;
            }
        }
        else if (angle >= angle4 && angle < angle5)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                twt = TrunkWoundType.Blood4;
            }
            else
            {
                twt = TrunkWoundType.Blood3;
            }
        }
        else if (angle >= angle5 && angle < angle6)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                twt = TrunkWoundType.Blood5;
            }
            else
            {
                twt = TrunkWoundType.Blood2;
            }
        }
        else if (angle >= angle6 && angle < angle7)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                twt = TrunkWoundType.Blood6;
            }
            else
            {
                twt = TrunkWoundType.Blood1;

            }
        }

        AddWound(twt, true, angle);
        Wound wd = new Wound();
        wd.bodyType = bodyType;
        wd.weapentype = WeapenType.Bullet;
        // Stored as the enum's int, e.g. Blood3 is 8; woundPosition is left at its default.
        wd.woundLevel = (int)twt;

        woundList.Add(wd);

    }

    /// <summary>
    /// Creates the child blood sprite for spot twt. The skeleton chooses the offset, rotation and
    /// sprite, and the owner decides flip or mirror. hasEffect plays the directional blood effect
    /// and may attach a knife; angle only rotates the effect.
    /// </summary>
    private void AddWound(TrunkWoundType twt, bool hasEffect, float angle = 0)
    {
        Vector3 position = Vector3.zero;
        Sprite limb = null;

        Vector3 rotation = Vector3.zero;

        bool woundFlipX = false;


        // A fixed offset added to the body's sorting order, so wounds draw one layer above it.
        int sortingOrder = 1;

        bool isBack = false;


        // Other skeleton types keep a zero offset and a null sprite.
        if (playerController.SkType == SkeletonType.Man)
        {
            switch (twt)
            {

                case TrunkWoundType.Blood1:
                    position = position_man_1;
                    rotation = rotation_man_1;
                    limb = blood1;
                    break;
                case TrunkWoundType.Blood2:
                    position = position_man_2;
                    rotation = rotation_man_2;
                    limb = blood2;
                    break;
                case TrunkWoundType.Blood3:
                    position = position_man_3;
                    rotation = rotation_man_3;
                    limb = blood3;
                    break;
                case TrunkWoundType.Blood4:
                    position = position_man_4;
                    rotation = rotation_man_4;
                    limb = blood4;
                    // Blood4 to Blood6 are the back-side spots, and only these get a back-facing knife.
                    isBack = true;
                    break;
                case TrunkWoundType.Blood5:
                    position = position_man_5;
                    rotation = rotation_man_5;
                    limb = blood5;
                    isBack = true;
                    break;
                case TrunkWoundType.Blood6:
                    position = position_man_6;
                    rotation = rotation_man_6;
                    limb = blood6;
                    isBack = true;
                    break;
            }
        }
        else if (playerController.SkType == SkeletonType.Woman)
        {
            switch (twt)
            {

                case TrunkWoundType.Blood1:
                    position = position_woman_1;
                    rotation = rotation_woman_1;
                    limb = blood1;
                    break;
                case TrunkWoundType.Blood2:
                    position = position_woman_2;
                    rotation = rotation_woman_2;
                    limb = blood2;
                    break;
                case TrunkWoundType.Blood3:
                    position = position_woman_3;
                    rotation = rotation_woman_3;
                    limb = blood3;
                    break;
                case TrunkWoundType.Blood4:
                    position = position_woman_4;
                    rotation = rotation_woman_4;
                    limb = blood4;
                    isBack = true;
                    break;
                case TrunkWoundType.Blood5:
                    position = position_woman_5;
                    rotation = rotation_woman_5;
                    limb = blood5;
                    isBack = true;
                    break;
                case TrunkWoundType.Blood6:
                    position = position_woman_6;
                    rotation = rotation_woman_6;
                    limb = blood6;
                    isBack = true;
                    break;
            }
        }

        // Enemy wounds are flipped in x but keep their spot; Me wounds are not flipped, but the
        // spot is mirrored across local y.
        if (playerController.playerType == PlayerType.Enemy)
        {
            woundFlipX = true;
        }
        else
        {
            position.Set(-position.x, position.y, position.z);
            // 360 minus z gives the mirrored angle in the 0 to 360 range, e.g. Woman Blood1's 350
            // becomes 10; a zero rotation becomes 360, the same orientation.
            rotation.Set(rotation.x, rotation.y, 360 - rotation.z);
        }

        GameObject bloodGameObject = new GameObject();
        // localPosition is set after parenting, so the offset is in the trunk's space.
        bloodGameObject.transform.SetParent(transform);
        bloodGameObject.transform.localPosition = position;
        bloodGameObject.transform.localScale = Vector3.one;
        bloodGameObject.transform.localRotation = Quaternion.Euler(rotation);
        SpriteRenderer woundSpriteRenderer = bloodGameObject.AddComponent<SpriteRenderer>();
        woundSpriteRenderer.sprite = limb;
        woundSpriteRenderer.sortingOrder = spriteRenderer.sortingOrder + sortingOrder;
        woundSpriteRenderer.flipX = woundFlipX;


        if (hasEffect)
        {

            Vector3 effectPosition = transform.TransformPoint(position);
            // The effect is placed at the spot in world space and rotated from the hit angle, e.g.
            // 135 gives Euler (-45, 90, 0).
            EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.HeadShootBloodDirectional, effectPosition, Quaternion.Euler(new Vector3(angle - 180, 90, 0)));

            // The knife is attached to the new wound object and takes its sorting order.
            if (playerController.playerType == PlayerType.Me)
            {
                if (MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife)
                {
                    playerController.AddKnife(bloodGameObject.transform, woundSpriteRenderer.sortingOrder, isBack);
                }
            }
        }
    }
}
