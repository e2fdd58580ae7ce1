/*
 * Puts bullet wounds on a thigh part. A hit's angle around the part's pivot falls in one of four
 * bands, each band picks a preset wound spot per skeleton, and AddWound hangs a blood sprite there
 * as a child object. Shooted also lowers the owner's BloodCount, grants coin and XP for Enemy
 * hits, and appends a Wound record to woundList, which Start replays without effects. Front and
 * back roles swap between Enemy and Me, whose spots are mirrored in x.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThighComponent : BodyComponent {

    /// <summary>
    /// bloodLimb1 is drawn at the Front1 and Back1 spots, and bloodLimb2 at Front2 and Back2.
    /// </summary>
    private Sprite bloodLimb1;
    private Sprite bloodLimb2;

    /// <summary>
    /// The spot id is stored as an int in Wound.woundLevel and cast back in Start, so changing the
    /// member order moves where recorded wounds reappear.
    /// </summary>
    private enum ThighWound
    {
        Front1,
        Front2, 
        Back1,
        Back2,
    }


    /// <summary>
    /// Bands are (0, 100], (100, 180], (180, 260] and (260, 360], each open at its lower edge.
    /// </summary>
    private float angle0 = 0;
    private float angle1 = 100;
    private float angle2 = 180;
    private float angle3 = 260;
    private float angle4 = 360;

    /// <summary>
    /// Man offsets and z rotations for the four spots in ThighWound order; e.g. Back2 sits at
    /// (0.096, -0.148) rotated 343.86.
    /// </summary>
    Vector3 position_man_1 = new Vector3(-0.102f, 0.14f, 0);
    Vector3 rotation_man_1 = new Vector3(0,0, 12.8f);
    Vector3 position_man_2 = new Vector3(-0.113f, -0.254f, 0);
    Vector3 rotation_man_2 = new Vector3(0, 0, 7.735f);

    Vector3 position_man_3 = new Vector3(0.088f, 0.313f, 0);
    Vector3 rotation_man_3 = Vector3.zero;
    Vector3 position_man_4 = new Vector3(0.096f, -0.148f, 0);
    Vector3 rotation_man_4 = new Vector3(0, 0, 343.86f);


    /// <summary>
    /// Woman spots match Man's except Front2, which sits at (-0.089, -0.251).
    /// </summary>
    Vector3 position_woman_1 = new Vector3(-0.102f, 0.14f, 0);
    Vector3 rotation_woman_1 = new Vector3(0, 0, 12.8f);
    Vector3 position_woman_2 = new Vector3(-0.089f, -0.251f, 0);
    Vector3 rotation_woman_2 = new Vector3(0, 0, 7.735f);

    Vector3 position_woman_3 = new Vector3(0.088f, 0.313f, 0);
    Vector3 rotation_woman_3 = Vector3.zero;
    Vector3 position_woman_4 = new Vector3(0.096f, -0.148f, 0);
    Vector3 rotation_woman_4 = new Vector3(0, 0, 343.86f);

    // Use this for initialization
    void Start () {
        bloodLimb1 = DataCenter.Instance.bloodLimb1;
        bloodLimb2 = DataCenter.Instance.bloodLimb2;

        InitWoundList();


        for (int i = 0; i < woundList.Count;i ++)
        {
            Wound wd = woundList[i];
            // Entries for other body parts are skipped; matching entries are drawn without effect
            // or knife.
            if (wd.bodyType == bodyType)
            {
                AddWound((ThighWound)wd.woundLevel, false);
            }
        }
    }
	

    public override void Shooted(Transform bulletTransform)
    {
        playerController.BloodCount -= Utility.BloodThighShoot;

        if (playerController.playerType == PlayerType.Enemy)
        {
            // The reward is given only for hits on the Enemy.
            playerController.AddCoinAndXp(Utility.ThighShootAward, transform.position);
        }

        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition());

        // e.g. a hit at local (0, -1, 0), straight below the pivot, gives 180, which falls in
        // (100, 180].
        float angle = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;

        // Kept when no band matches, as for an angle of exactly 0.
        ThighWound thighWound = ThighWound.Front1;


        // For this band the Enemy gets the front spot and Me the back one, since Me's spots are
        // mirrored.
        if (angle <= angle1 && angle > angle0)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                thighWound = ThighWound.Front1;
            }
            else
            {
                thighWound = ThighWound.Back1;
            }
        }
        else if (angle <= angle2 && angle > angle1)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                thighWound = ThighWound.Front2;
            }
            else
            {
                thighWound = ThighWound.Back2;
            }
        }
        else if (angle <= angle4 && angle > angle3)
        {
            // The (260, 360] band gives Back1 for the Enemy and Front1 for Me.
            if (playerController.playerType == PlayerType.Enemy)
            {
                thighWound = ThighWound.Back1;
            }
            else
            {
                thighWound = ThighWound.Front1;
            }
        }
        else if (angle <= angle3 && angle > angle2)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                thighWound = ThighWound.Back2;
            }
            else
            {
                thighWound = ThighWound.Front2;
            }
        }

        AddWound(thighWound, true, angle);


        Wound wd = new Wound();
        wd.bodyType = bodyType;
        wd.weapentype = WeapenType.Bullet;
        // Only the spot's int is kept; woundPosition stays at its default.
        wd.woundLevel = (int)thighWound;

        woundList.Add(wd);

    }

    /// <summary>
    /// Creates the child blood sprite for spot tw. It looks up the offset, rotation and sprite for
    /// the skeleton, settles flipping for the owner and mirrors for Me. With hasEffect it plays the
    /// blood effect aimed by angle and may hand the wound to AddKnife.
    /// </summary>
    private void AddWound(ThighWound tw, bool hasEffect, float angle = 0)
    {
        Vector3 position = Vector3.zero;
        Sprite limb = null;

        Vector3 rotation = Vector3.zero;

        bool woundFlipX = false;

        // Enemy wounds start flipped and back spots toggle this, so Enemy back wounds end
        // unflipped and Me back wounds end flipped.
        if (playerController.playerType == PlayerType.Enemy)
        {
            woundFlipX = true;
        }

        bool isBack = false;


        if (playerController.SkType == SkeletonType.Man)
        {
        switch (tw)
        {

            case ThighWound.Front1:
                position = position_man_1;
                limb = bloodLimb1;
                rotation = rotation_man_1;
                break;
            case ThighWound.Front2:
                position = position_man_2;
                limb = bloodLimb2;
                rotation = rotation_man_2;
                break;
            case ThighWound.Back1:
                position = position_man_3;
                limb = bloodLimb1;
                rotation = rotation_man_3;
                woundFlipX = !woundFlipX;
                isBack = true;
                break;
            case ThighWound.Back2:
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

                case ThighWound.Front1:
                    position = position_woman_1;
                    limb = bloodLimb1;
                    rotation = rotation_woman_1;
                    break;
                case ThighWound.Front2:
                    position = position_woman_2;
                    limb = bloodLimb2;
                    rotation = rotation_woman_2;
                    break;
                case ThighWound.Back1:
                    position = position_woman_3;
                    limb = bloodLimb1;
                    rotation = rotation_woman_3;
                    woundFlipX = !woundFlipX;
                    isBack = true;
                    break;
                case ThighWound.Back2:
                    position = position_woman_4;
                    limb = bloodLimb2;
                    rotation = rotation_woman_4;
                    woundFlipX = !woundFlipX;
                    isBack = true;
                    break;
            }
        }


        // Mirror for Me, e.g. Front1 at (-0.102, 0.14) rotated 12.8 becomes (0.102, 0.14) rotated
        // -12.8; Set edits only this local struct copy, not the field.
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
        // One above the body's order as read now, not cached in Start.
        woundSpriteRenderer.sortingOrder = spriteRenderer.sortingOrder + 1;
        woundSpriteRenderer.flipX = woundFlipX;


        if (hasEffect)
        {

                // The effect is placed at the spot in world space and rotated from the hit angle,
                // e.g. 180 gives Euler (0, 90, 0).
                Vector3 effectPosition = transform.TransformPoint(position);
                EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.HeadShootBloodDirectional, effectPosition, Quaternion.Euler(new Vector3(angle - 180, 90, 0)));

            // Only Me in a ShootTheKnife level passes the wound transform, its order and the back
            // flag to AddKnife.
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
