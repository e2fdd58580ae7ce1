/*
 * Handles the upper-arm body part, both when a bullet hits it and when saved wounds are redrawn.
 * Start reloads the wounds stored in woundList for this bodyType and draws each through AddWound.
 * Shooted turns the hit point into an angle around the limb and picks one of four wound slots from
 * that angle. It then draws the wound with a blood effect and appends a Wound record to woundList.
 * Because the record is appended, Start can later rebuild the same wound. The four slots are
 * mirrored between enemy and player limbs.
 */
using UnityEngine;

public class BigarmComponent : BodyComponent {
    private Sprite bloodLimb1;
    private Sprite bloodLimb2;

    /// <summary>
    /// Angle bands are lower-exclusive and upper-inclusive, in degrees: (0,100], (100,180],
    /// (260,360] and (180,260] for wounds 1 to 4.
    /// </summary>
    private float wound1_down = 0;
    private float wound1_up = 100f;
    /// <summary>
    /// Each slot's offset and rotation are set for the enemy-facing sprite; AddWound mirrors them
    /// for the player.
    /// </summary>
    private Vector3 wound1_position = new Vector3(-0.009f, 0.097f, 0);
    private Vector3 wound1_rotation = new Vector3(0, 0, 0);

    private float wound2_up = 180f;
    private float wound2_down = 100f;
    private Vector3 wound2_position = new Vector3(-0.058f, -0.02f, 0);
    private Vector3 wound2_rotation = new Vector3(0, 0, 10.3f);

    private float wound3_up = 360f;
    private float wound3_down = 260f;
    private Vector3 wound3_position = new Vector3(0.005f, 0.082f, 0);
    private Vector3 wound3_rotation = new Vector3(0, 0, 354.24f);

    private float wound4_up = 260f;
    private float wound4_down = 180f;
    private Vector3 wound4_position = new Vector3(0.058f, -0.07f, 0);
    private Vector3 wound4_rotation = new Vector3(0, 0, 353.4f);

    /// <summary>
    /// The int values are stored as Wound.woundLevel and cast back in Start, so reordering the
    /// members changes how saved wounds reload.
    /// </summary>
    enum BigArmWound {
        Front1,
        Front2,
        Back1,
        Back2,
    }

    void Start() {
        bloodLimb1 = DataCenter.Instance.bloodLimb1;
        bloodLimb2 = DataCenter.Instance.bloodLimb2;

        // InitWoundList must run before the loop so that woundList is filled.
        InitWoundList();

        for (int i = 0; i < woundList.Count; i++) {
            Wound w = woundList[i];
            if (w.bodyType == this.bodyType) {

                // hasEffect stays false here, so restored wounds redraw silently, with no blood
                // effect and no knife.
                AddWound((BigArmWound)w.woundLevel);

            }
        }
    }

    public override void Shooted(Transform bulletTransform) {
        playerController.BloodCount -= Utility.BloodBigarmShoot;

        if (playerController.playerType == PlayerType.Enemy)
        {
            playerController.AddCoinAndXp(Utility.BigarmShootAward, transform.position);
        }

        // The hit point is taken into the limb's local space, so the angle below stays relative to
        // the arm's own rotation.
        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition());

        // The z Euler angle of the rotation from up to the hit direction lies in 0 to 360; for
        // example, a hit straight along local +x gives 270.
        float angle = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;

        // Front1 is kept when no band matches, for example when the angle is exactly 0.
        BigArmWound tw = BigArmWound.Front1;

        // Bands map to opposite faces for enemy and player; for example, at angle 90 an enemy gets
        // Front1 and a player gets Back1.
        if (angle <= wound1_up && angle > wound1_down) {

            if (playerController.playerType == PlayerType.Enemy)
            {
                tw = BigArmWound.Front1;
            }
            else
            {
                tw = BigArmWound.Back1;
            }

        } else if (angle <= wound2_up && angle > wound2_down) {

            if (playerController.playerType == PlayerType.Enemy)
            {
                tw = BigArmWound.Front2;
            }
            else
            {
                tw = BigArmWound.Back2;
            }

        } else if (angle <= wound3_up && angle > wound3_down) {

            if (playerController.playerType == PlayerType.Enemy)
            {
                tw = BigArmWound.Back1;
            }
            else
            {
                tw = BigArmWound.Front1;
            }

        } else if (angle <= wound4_up && angle > wound4_down) {

            if (playerController.playerType == PlayerType.Enemy)
            {
                tw = BigArmWound.Back2;
            }
            else
            {
                tw = BigArmWound.Front2;
            }

        }

        // The wound is drawn before it is recorded.
        AddWound(tw, true, angle);

        Wound w = new Wound();
        w.bodyType = bodyType;
        w.weapentype = WeapenType.Bullet;
        w.woundLevel = (int)tw;
        woundList.Add(w);

    }


    void AddWound(BigArmWound tw, bool hasEffect=false, float angle=0) {
        Vector3 position = Vector3.zero;
        Sprite image = null;
        Vector3 rotation = Vector3.zero;
        bool woundFlipX = false;
        // Enemy sprites start flipped; back slots toggle the flip again, so an enemy back wound is
        // unflipped.
        if (playerController.playerType == PlayerType.Enemy)
        {
            woundFlipX = true;
        }

        bool isBack = false;

        switch (tw) {
            case BigArmWound.Front1:
                position = wound1_position;
                image = bloodLimb1;
                rotation = wound1_rotation;
                break;
            case BigArmWound.Front2:
                position = wound2_position;
                image = bloodLimb2;
                rotation = wound2_rotation;
                break;
            case BigArmWound.Back1:
                position = wound3_position;
                image = bloodLimb1;
                rotation = wound3_rotation;
                woundFlipX = !woundFlipX;
                isBack = true;
                break;
            case BigArmWound.Back2:
                position = wound4_position;
                image = bloodLimb2;
                rotation = wound4_rotation;
                woundFlipX = !woundFlipX;
                isBack = true;
                break;
        }
        if (playerController.playerType == PlayerType.Player)
        {
            // A player limb faces the other way, so x and z rotation are negated; for example,
            // Front2 becomes (0.058, -0.02, 0) at z -10.3.
            position = new Vector3(-position.x, position.y, position.z);

            rotation = new Vector3(rotation.x, rotation.y, -rotation.z);
        }

        GameObject go = new GameObject();
        go.transform.SetParent(this.transform);
        go.transform.localPosition = position;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.Euler(rotation);
        SpriteRenderer sp = go.AddComponent<SpriteRenderer>();
        sp.sprite = image;
        // One above the limb's order so the blood draws on top of it.
        sp.sortingOrder = this.spriteRenderer.sortingOrder + 1;
        sp.flipX = woundFlipX;

        if (hasEffect) {
            Vector3 par = transform.TransformPoint(position);
            // The spray points back along the hit direction; for example, angle 100 gives an x
            // rotation of -80.
            EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.HeadShootBloodDirectional, par, Quaternion.Euler(new Vector3(angle - 180, 90, 0)));
            if (playerController.playerType == PlayerType.Player && MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife)
            {
                playerController.AddKnife(go.transform, sp.sortingOrder, isBack);
            }
        }

    }



}
