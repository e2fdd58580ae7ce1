/*
 * Marks bullet wounds on a forearm. Each hit lowers the owner's blood and picks one of two wound
 * sprites from the hit's angle around the limb. The wound is drawn as a new child sprite and
 * recorded in woundList. Start replays the recorded entries for this body type without effects.
 * Player and enemy limbs are mirrored, so the chosen side, x offsets and rotations flip by player
 * type.
 */
using UnityEngine;

public class ForearmComponent : BodyComponent
{
    /// <summary>
    /// Values are stored as ints in Wound.woundLevel, so Front2 is 0 and Back2 is 1, and reordering
    /// them changes how recorded wounds replay.
    /// </summary>
    private enum ForearmWound
    {
        Front2,
        Back2
    }

    private Sprite bloodLimb2;

    private float wound2_down;
    private float wound2_up = 180f;
    private Vector3 wound2_position = new Vector3(-0.043f, 0.03f, 0);
    private Vector3 wound2_rotation = new Vector3(0, 0, 8.4f);

    private float wound4_up = 360f;
    private float wound4_down = 180f;
    private Vector3 wound4_position = new Vector3(0.024f, 0.024f, 0);
    private Vector3 wound4_rotation = new Vector3(0, 0, 353.4f);
    void Start()
	{
        bloodLimb2 = DataCenter.Instance.bloodLimb2;
        InitWoundList();
        // Only entries for this body type are replayed, and hasEffect false skips the blood effect
        // and knives.
        for (int i = 0; i < woundList.Count;i++ )
        {
            Wound w = woundList[i];
            if (w.bodyType == this.bodyType)
            {
                AddWound((ForearmWound)w.woundLevel, false, 0f);
            }
        }
	}

    public override void Shooted(Transform bulletTransform)
    {
        playerController.BloodCount -= Utility.BloodForearmShoot;

        // The hit point is moved into limb space and turned into the z angle from local up, in [0,
        // 360); e.g. a hit at local (-1, 0) gives 90 and falls in the first window, (0, 180].
        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition()); 
        float eular = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;
        // An angle of exactly 0 matches neither window and keeps this default.
        ForearmWound ftw = ForearmWound.Front2;

        // Which wound a window maps to is swapped between enemy and player because the two are
        // mirrored.
        if (eular <= wound2_up && eular > wound2_down)
        {
            if (playerController.playerType == PlayerType.Enemy)
            {
                ftw = ForearmWound.Front2;
            }
            else
            {
                ftw = ForearmWound.Back2;
            }
        }
        else if (eular <= wound4_up && eular > wound4_down)
        {
            if(playerController.playerType == PlayerType.Enemy)
            {
                ftw = ForearmWound.Back2;
            }
            else
            {
                ftw = ForearmWound.Front2;
            }
        }

        AddWound(ftw, true, eular);

        Wound w = new Wound();
        w.bodyType = this.bodyType;
        w.weapentype = WeapenType.Bullet;
        w.woundLevel = (int)ftw;
        woundList.Add(w);
    }

    /// <summary>
    /// Builds a new child GameObject on every call, so repeated hits stack sprites; flipX starts
    /// true for enemies and Back2 inverts it.
    /// </summary>
    private void AddWound(ForearmWound tw, bool hasEffect, float angle = 0)
    {
        Vector3 localPos = Vector3.zero;
        Sprite bloodSprite = null;
        Vector3 localEuler = Vector3.zero;
        bool flipx = false;

        if (playerController.playerType == PlayerType.Enemy)
        {
            flipx = true;
        }

        bool backFace = false;
        switch (tw)
        {
            case ForearmWound.Front2:
                localPos = wound2_position;
                bloodSprite = bloodLimb2;
                localEuler = wound2_rotation;
                break;
            case ForearmWound.Back2:
                localPos = wound4_position;
                bloodSprite = bloodLimb2;
                localEuler = wound4_rotation;
                flipx = !flipx;
                backFace = true;
                break;
        }

        // Player limbs mirror the offset in x and reverse the z rotation, e.g. Front2 goes from
        // (-0.043, 0.03) at 8.4 degrees to (0.043, 0.03) at -8.4.
        if (playerController.playerType == PlayerType.Player)
        {
            localPos = new Vector3(-localPos.x, localPos.y, localPos.z);
            localEuler = new Vector3(localEuler.x,localEuler.y,-localEuler.z);
        }
        GameObject go = new GameObject();
        go.transform.SetParent(this.transform);
        go.transform.localPosition = localPos;
        go.transform.localScale = Vector3.one;

        go.transform.localRotation = Quaternion.Euler(localEuler);
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = bloodSprite;
        sr.sortingOrder = spriteRenderer.sortingOrder + 1;
        sr.flipX = flipx;
        if (hasEffect)
        {
            Vector3 pos = transform.TransformPoint(localPos);
            EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.BodyShootBlood, pos, Quaternion.Euler(new Vector3(angle - 180f, 90, 0)));
            if (playerController.playerType == PlayerType.Player && MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife)
            {
                playerController.AddKnife(go.transform, sr.sortingOrder, backFace);
            }
        }
    }
}
