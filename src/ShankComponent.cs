/*
 * Puts bullet wounds on a shank part. Shooted turns the hit point into an angle around the part's
 * pivot, the angle picks one of four preset spots, and AddWound hangs a blood sprite there as a
 * child object. Each hit also lowers the owner's BloodCount and appends a Wound record to
 * woundList, which Start replays without effects. Start must cache the sprites and sorting order
 * before AddWound runs. Man and Woman skeletons have separate spot tables, and Me's spots are
 * mirrored across the local y axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShankComponent : BodyComponent
{
    /// <summary>
    /// When this renderer holds a sprite, wounds sort one layer above it instead of above the body
    /// sprite.
    /// </summary>
    public SpriteRenderer bootUpSpriteRender;

    private int woundSortingOrder = 0;

    /// <summary>
    /// bloodLimb1 is drawn at the Front1 and Back1 spots, and bloodLimb2 at Front2 and Back2.
    /// </summary>
    private Sprite bloodLimb1;
    private Sprite bloodLimb2;



    /// <summary>
    /// The int value is stored as Wound.woundLevel and cast back in Start, so reordering the
    /// members moves where replayed wounds appear.
    /// </summary>
    private enum ShankWound
    {
        Front1,
        Front2, 
        Back1,
        Back2,
    }


    /// <summary>
    /// Band edges in degrees; each band is open below and closed above, e.g. (100, 180].
    /// </summary>
    private float angle0 = 0;
    private float angle1 = 100;
    private float angle2 = 180;
    private float angle3 = 260;
    private float angle4 = 360;

    /// <summary>
    /// Man offsets and z rotations for the spots in ShankWound order; the Enemy uses them as given
    /// and Me mirrors them in x.
    /// </summary>
    Vector3 position_man_1 = new Vector3(-0.015f, 0.277f, 0);
    Vector3 rotation_man_1 = Vector3.zero;
    Vector3 position_man_2 = new Vector3(-0.101f, -0.248f, 0);
    Vector3 rotation_man_2 = Vector3.zero;

    Vector3 position_man_3 = new Vector3(0.088f, 0.313f, 0);
    Vector3 rotation_man_3 = Vector3.zero;
    Vector3 position_man_4 = new Vector3(0.125f, -0.193f, 0);
    Vector3 rotation_man_4 = Vector3.zero;


    Vector3 position_woman_1 = new Vector3(0.022f, 0.294f, 0);
    Vector3 rotation_woman_1 = new Vector3(0, 0, 11.26f);
    Vector3 position_woman_2 = new Vector3(-0.038f, -0.3f, 0);
    Vector3 rotation_woman_2 = Vector3.zero;

    Vector3 position_woman_3 = new Vector3(0, 0.293f, 0);
    Vector3 rotation_woman_3 = Vector3.zero;
    Vector3 position_woman_4 = new Vector3(0.028f, -0.313f, 0);
    Vector3 rotation_woman_4 = new Vector3(0, 0, 344.6f);

    // Use this for initialization
    void Start()
    {
        bloodLimb1 = DataCenter.Instance.bloodLimb1;
        bloodLimb2 = DataCenter.Instance.bloodLimb2;

        // Basing the order on the overlay when it has a sprite keeps wounds drawn over it;
        // otherwise the body renderer is the base.
        if (bootUpSpriteRender.sprite != null)
        {
            woundSortingOrder = bootUpSpriteRender.sortingOrder + 1;
        }
        else
        {
            woundSortingOrder = spriteRenderer.sortingOrder + 1;
        }

        InitWoundList();


        for (int i = 0; i < woundList.Count;i ++)
        {
            Wound wd = woundList[i];
            // Only entries for this body part are redrawn, without effect or knife, at the spot
            // stored as woundLevel.
            if (wd.bodyType == bodyType)
            {
                AddWound((ShankWound)wd.woundLevel, false);
            }
        }
    }


    public override void Shooted(Transform bulletTransform)
    {
        playerController.BloodCount -= Utility.BloodShankShoot;

        // Coin and XP are granted only for Enemy hits.
        if (playerController.playerType == PlayerType.Enemy)
        {
            playerController.AddCoinAndXp(Utility.ShankShootAward, transform.position);
        }

        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition());

        // z Euler angle of the turn from local up to the local hit point, in [0, 360); e.g. a hit
        // straight left of the pivot, (-1, 0, 0), gives 90.
        float angle = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;

        // Kept when no band matches, as for an angle of exactly 0.
        ShankWound shankWound = ShankWound.Front1;


        // An angle of 90 falls here: the Enemy gets Front1 and Me gets Back1, since Me's spots are
        // mirrored in x.
        if (angle <= angle1 && angle > angle0)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                shankWound = ShankWound.Front1;
            }
            else
            {
                shankWound = ShankWound.Back1;
            }
        }
        else if (angle <= angle2 && angle > angle1)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                shankWound = ShankWound.Front2;
            }
            else
            {
                shankWound = ShankWound.Back2;
            }
        }
        else if (angle <= angle4 && angle > angle3)
        {
            // The (260, 360] band gives Back1 for the Enemy and Front1 for Me.
            if (playerController.playerType == PlayerType.Enemy)
            {
                shankWound = ShankWound.Back1;
            }
            else
            {
                shankWound = ShankWound.Front1;
            }
        }
        else if (angle <= angle3 && angle > angle2)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                shankWound = ShankWound.Back2;
            }
            else
            {
                shankWound = ShankWound.Front2;
            }
        }

        AddWound(shankWound, true, angle);


        // Only the spot's int is kept; woundPosition stays at its default.
        Wound wd = new Wound();
        wd.bodyType = bodyType;
        wd.weapentype = WeapenType.Bullet;
        wd.woundLevel = (int)shankWound;

        woundList.Add(wd);

    }

    /// <summary>
    /// Builds one wound sprite as a child of this part. The skeleton and spot choose the offset,
    /// rotation and sprite, and the owner decides flipping and mirroring. hasEffect adds the blood
    /// effect and possibly a knife.
    /// </summary>
    private void AddWound(ShankWound tw, bool hasEffect, float angle = 0)
    {
        Vector3 position = Vector3.zero;
        Sprite limb = null;

        Vector3 rotation = Vector3.zero;

        bool woundFlipX = false;

        // Enemy wounds start flipped and back spots toggle this, so an Enemy back wound ends
        // unflipped and a Me back wound ends flipped.
        if (playerController.playerType == PlayerType.Enemy)
        {
            woundFlipX = true;
        }




        bool isBack = false;


        if (playerController.SkType == SkeletonType.Man)
        {
            switch (tw)
            {

                case ShankWound.Front1:
                    position = position_man_1;
                    limb = bloodLimb1;
                    rotation = rotation_man_1;
                    break;
                case ShankWound.Front2:
                    position = position_man_2;
                    limb = bloodLimb2;
                    rotation = rotation_man_2;
                    break;
                case ShankWound.Back1:
                    position = position_man_3;
                    limb = bloodLimb1;
                    rotation = rotation_man_3;
                    woundFlipX = !woundFlipX;
                    isBack = true;
                    break;
                case ShankWound.Back2:
                    position = position_man_4;
                    limb = bloodLimb2;
                    rotation = rotation_man_4;
                    woundFlipX = !woundFlipX;
                    isBack = true;
                    break;
            }
        }
        else if (playerController.SkType == SkeletonType.Woman)
        {
            switch (tw)
            {

                case ShankWound.Front1:
                    position = position_woman_1;
                    limb = bloodLimb1;
                    rotation = rotation_woman_1;
                    break;
                case ShankWound.Front2:
                    position = position_woman_2;
                    limb = bloodLimb2;
                    rotation = rotation_woman_2;
                    break;
                case ShankWound.Back1:
                    position = position_woman_3;
                    limb = bloodLimb1;
                    rotation = rotation_woman_3;
                    woundFlipX = !woundFlipX;
                    isBack = true;
                    break;
                case ShankWound.Back2:
                    position = position_woman_4;
                    limb = bloodLimb2;
                    rotation = rotation_woman_4;
                    woundFlipX = !woundFlipX;
                    isBack = true;
                    break;
            }
        }



        // Mirror across local y for Me, e.g. Man Front1 at (-0.015, 0.277) becomes (0.015, 0.277),
        // and a z of 11.26 becomes -11.26.
        if (playerController.playerType == PlayerType.Me)
        {
            position.Set(-position.x, position.y, position.z);
            rotation.Set(rotation.x, rotation.y, -rotation.z);
        }

        GameObject bloodGameObject = new GameObject();
        // localPosition is set after parenting, so the offset is in this part's space.
        bloodGameObject.transform.SetParent(transform);
        bloodGameObject.transform.localPosition = position;
        bloodGameObject.transform.localScale = Vector3.one;
        bloodGameObject.transform.localRotation = Quaternion.Euler(rotation);
        SpriteRenderer woundSpriteRenderer = bloodGameObject.AddComponent<SpriteRenderer>();
        woundSpriteRenderer.sprite = limb;
        woundSpriteRenderer.sortingOrder = woundSortingOrder;
        woundSpriteRenderer.flipX = woundFlipX;


        if (hasEffect)
        {

            // The effect sits at the wound spot, not at the bullet hit point; an angle of 90 gives
            // Euler (-90, 90, 0).
            Vector3 effectPosition = transform.TransformPoint(position);
            EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.BodyShootBlood, effectPosition, Quaternion.Euler(new Vector3(angle - 180, 90, 0)));

            // Only Me in a ShootTheKnife level gets a knife on the new wound object.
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
