/*
 * Puts bullet wounds on a shoe part. Each hit lowers the owner's BloodCount, adds one fixed blood
 * sprite at a single preset spot, and appends a Wound record to woundList, which Start replays
 * without effects. Unlike the limb parts, the hit angle only aims the blood effect and never
 * chooses the spot, and no coin or XP is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShoesComponent : BodyComponent
{
    /// <summary>
    /// The single wound sprite for every hit, cached in Start before any replay.
    /// </summary>
    Sprite bloodShoes;

    /// <summary>
    /// One spot per skeleton, mirrored in x for Me; e.g. Man (-0.045, -0.07) with z 12.8 becomes
    /// (0.045, -0.07) with -12.8.
    /// </summary>
    Vector3 position_man = new Vector3(-0.045f,-0.07f,0);
    Vector3 rotation_man = new Vector3(0,0,12.8f);
    Vector3 position_woman = new Vector3(0.011f, -0.043f, 0);
    Vector3 rotation_woman = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        bloodShoes = DataCenter.Instance.bloodShoes;

        InitWoundList();

        for (int i = 0; i < woundList.Count; i++)
        {
            Wound wd = woundList[i];
            if (wd.bodyType == bodyType)
            {
                // Each stored entry for this body part redraws the same sprite at the same spot,
                // so repeated hits stack sprites.
                AddWound(false);
            }
        }
    }

    public override void Shooted(Transform bulletTransform)
    {
        playerController.BloodCount -= Utility.BloodShoesShoot;

        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition());

        float angle = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;

        AddWound(true, angle);

        Wound wd = new Wound();
        wd.bodyType = bodyType;
        wd.weapentype = WeapenType.Bullet;
        // woundLevel is always 0, since there is only one spot.
        wd.woundLevel = 0;

        woundList.Add(wd);

    }

    private void AddWound(bool hasEffect, float angle = 0)
    {



        Vector3 position = Vector3.zero;
        Vector3 rotation = Vector3.zero;

        Sprite limb = bloodShoes;

        bool woundFlipX = false;


        if (playerController.SkType == SkeletonType.Man)
        {
            position = position_man;
            rotation = rotation_man;
        }
        else if (playerController.SkType == SkeletonType.Woman)
        {
            position = position_woman;
            rotation = rotation_woman;
        }



        // Enemy wounds are flipped; there is no back spot here to toggle this.
        if (playerController.playerType == PlayerType.Enemy)
        {
            woundFlipX = true;
        }



        if (playerController.playerType == PlayerType.Me)
        {
            position.Set(-position.x, position.y, position.z);
            rotation.Set(rotation.x, rotation.y, -rotation.z);
        }

        GameObject bloodGameObject = new GameObject();
        bloodGameObject.transform.SetParent(transform);
        bloodGameObject.transform.localPosition = position;
        bloodGameObject.transform.localScale = Vector3.one;
        bloodGameObject.transform.localRotation = Quaternion.Euler(rotation);
        SpriteRenderer woundSpriteRenderer = bloodGameObject.AddComponent<SpriteRenderer>();
        woundSpriteRenderer.sprite = limb;
        // Sorted one above the body renderer's order at the moment the wound is made.
        woundSpriteRenderer.sortingOrder = spriteRenderer.sortingOrder + 1;
        woundSpriteRenderer.flipX = woundFlipX;


        if (hasEffect)
        {

            Vector3 effectPosition = transform.TransformPoint(position);
            EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.BodyShootBlood, effectPosition, Quaternion.Euler(new Vector3(angle - 180, 90, 0)));

            if (playerController.playerType == PlayerType.Me)
            {
                if (MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife)
                {
                    // A shoe wound always passes false as the back flag.
                    playerController.AddKnife(bloodGameObject.transform, woundSpriteRenderer.sortingOrder, false);
                }
            }
        }
    }
}
