/*
 * Tracks a head's bullet damage as a single wound state that advances with each hit. Start creates
 * two hidden child blood overlays that every state draws with, loads the blood sprites and replays
 * woundList without effects. Shooted reads and updates only woundList[0], choosing the next state
 * from the current one, the hit angle, the owner's side and whether the owner is dead. AddWound
 * then maps that state to a State method, which swaps the head sprite and sets overlay sprites and
 * positions for the skeleton type.
 */
using UnityEngine;

public class HeadComponent : BodyComponent
{
    /// <summary>
    /// Head sprites used by the states: State3 uses head1, State4 head2, State7 head3, State6 head4
    /// and State5 head5.
    /// </summary>
    public Sprite head1;
    public Sprite head2;
    public Sprite head3;
    public Sprite head4;
    public Sprite head5;

    private Sprite blood1;
    private Sprite blood2;
    private Sprite blood3;
    private Sprite blood4;
    private Sprite blood5;
    private Sprite blood6;

    /// <summary>
    /// Two overlays let a state show two blood marks at once; sprBlood1 is used by Type1, 2, 4, 5
    /// and 6, and sprBlood2 by Type3, 5 and 7.
    /// </summary>
    private SpriteRenderer sprBlood1;
    private SpriteRenderer sprBlood2;
    public SpriteRenderer helmetSpriteRenderer;

    /// <summary>
    /// Hit-angle bounds in degrees; enemies use 60 to 160 and players 200 to 300, which mirror each
    /// other around 180 (360 - 300 = 60).
    /// </summary>
    private float angle1 = 60;
    private float angle2 = 110;
    private float angle3 = 160;
    private float angle4 = 200;
    private float angle5 = 250;
    private float angle6 = 300;

    /// <summary>
    /// Stored as ints in Wound.woundLevel and compared by order, so None is 0, and in Shooted Type4
    /// and above are reached only while the owner is dead.
    /// </summary>
    private enum HeadWoundType
    {
        None,
        Type1,
        Type2,
        Type3,
        Type4,
        Type5,
        Type6,
        Type7,
    }
    void Start()
    {
        // The overlay starts centred on the head with no rotation; the State methods move it
        // later.
        GameObject go1 = new GameObject();
        sprBlood1 = go1.AddComponent<SpriteRenderer>();
        go1.transform.SetParent(this.transform);
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localScale = Vector3.one;
        go1.transform.localRotation = Quaternion.identity;
        // Enemies are mirrored, so their overlays are flipped in x to match.
        if (playerController.playerType == PlayerType.Enemy)
        {
            sprBlood1.flipX = true;
        }


        GameObject go2 = new GameObject();
        sprBlood2 = go2.AddComponent<SpriteRenderer>();
        go2.transform.SetParent(this.transform);
        go2.transform.localPosition = Vector3.zero;
        go2.transform.localScale = Vector3.one;
        go2.transform.localRotation = Quaternion.identity;
        if (playerController.playerType == PlayerType.Enemy)
        {
            sprBlood2.flipX = true;
        }

        // Both overlays stay hidden until a state activates them.
        go1.SetActive(false);
        go2.SetActive(false);

        blood1 = DataCenter.Instance.bloodHead1;
        blood2 = DataCenter.Instance.bloodHead2;
        blood3 = DataCenter.Instance.bloodHead3;
        blood4 = DataCenter.Instance.bloodHead4;
        blood5 = DataCenter.Instance.bloodHead5;
        blood6 = DataCenter.Instance.bloodHead6;
        InitWoundList();
        // Replays every recorded entry, not only this body type's, without effects; a None entry
        // draws nothing.
        for (int i = 0; i < woundList.Count; i++)
        {
            Wound w = woundList[i];
            AddWound((HeadWoundType)w.woundLevel,false);
        }
    }

    /// <summary>
    /// Restores normal game speed by setting Time.timeScale back to 1.
    /// </summary>
    void ResumeTimeScale()
    {
        Time.timeScale = 1;
    }

    public override void Shooted(Transform bulletTransform)
    {
        // The head keeps one wound record, created on the first hit if woundList is empty; every
        // later hit edits it in place.
        if (woundList.Count <= 0) woundList.Add(new Wound());

        Wound w = woundList[0];

        playerController.BloodCount -= Utility.BloodHeadShoot;

        // Headshotting an enemy awards coins and XP at the head and sets the headshot flag on
        // DataCenter's playerController.
        if (playerController.playerType == PlayerType.Enemy)
        {
            playerController.AddCoinAndXp(Utility.HeadShootAward, transform.position);
            DataCenter.Instance.playerController.achieveHeadShot = true;
        }

        // Same angle measure as the forearm: the hit point in head space turned into a z angle
        // from local up, in [0, 360).
        Vector3 hitPosition = transform.InverseTransformPoint(bulletTransform.GetComponent<Bullet>().GetBulletHitPosition());
        float eular = Quaternion.FromToRotation(Vector3.up, hitPosition).eulerAngles.z;

        PlayerType ptype = playerController.playerType;

        // Next state by current state: None becomes Type1, 2 or 3 by angle. Type1 or Type2 becomes
        // Type3 on a hit outside the window, or Type4 inside it if the owner is dead. Type3
        // becomes Type5 inside or Type7 outside, only if dead. Type4, 5 and 7 become Type6 if
        // dead. Type6 has no case, so it plays no tone and stays Type6. IsDead is read after
        // BloodCount was lowered above.
        switch (w.woundLevel)
        {
            case (int)HeadWoundType.None:
                AudioManager.Instance.PlayTone(ToneType.headhit1);
                if (ptype == PlayerType.Player)
                {
                    // Player example: 220 gives Type1, 270 gives Type2, and 100 or 320 fall
                    // outside both and give Type3.
                    if (eular >= angle4 && eular < angle5)
                    {
                        w.woundLevel = (int)HeadWoundType.Type1;
                    }
                    else if (eular >= angle5 && eular < angle6)
                    {
                        w.woundLevel = (int)HeadWoundType.Type2;
                    }
                    else
                    {
                        w.woundLevel = (int)HeadWoundType.Type3;
                    }
                }
                else if (ptype == PlayerType.Enemy)
                {
                    // Enemy mirror of the player windows: 80 gives Type2 and 130 gives Type1.
                    if (eular >= angle1 && eular < angle2)
                    {
                        w.woundLevel = (int)HeadWoundType.Type2;
                    }
                    else if (eular >= angle2 && eular < angle3)
                    {
                        w.woundLevel = (int)HeadWoundType.Type1;
                    }
                    else
                    {
                        w.woundLevel = (int)HeadWoundType.Type3;
                    }
                }
                break;
            case (int)HeadWoundType.Type1:
                AudioManager.Instance.PlayTone(ToneType.headhit1);
                if (ptype == PlayerType.Player)
                {
                    // A hit inside 200 to 300 while the owner is alive leaves the level at Type1.
                    if (eular >= angle4 && eular < angle6)
                    {
                        if(playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type4;
                        }
                    }
                    else
                    {
                        w.woundLevel = (int)HeadWoundType.Type3;
                    }
                }
                else if (ptype == PlayerType.Enemy)
                {
                    if (eular >= angle1 && eular < angle3)
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type4;
                        }
                    }
                    else
                    {
                        w.woundLevel = (int)HeadWoundType.Type3;
                    }
                }
                break;
            case (int)HeadWoundType.Type2:
                AudioManager.Instance.PlayTone(ToneType.headhit2);
                if (ptype == PlayerType.Player)
                {
                    if (eular >= angle4 && eular < angle6)
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type4;
                        }
                    }
                    else
                    {
                        w.woundLevel = (int)HeadWoundType.Type3;
                    }
                }
                else if (ptype == PlayerType.Enemy)
                {
                    if (eular >= angle1 && eular < angle3)
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type4;
                        }
                    }
                    else
                    {
                        w.woundLevel = (int)HeadWoundType.Type3;
                    }
                }
                break;
            case (int)HeadWoundType.Type3:
                AudioManager.Instance.PlayTone(ToneType.headhit2);
                if (ptype == PlayerType.Player)
                {
                    if (eular >= angle4 && eular < angle6)
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type5;
                        }
                    }
                    else
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type7;
                        }
                    }
                }
                else if (ptype == PlayerType.Enemy)
                {
                    if (eular >= angle1 && eular < angle3)
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type5;
                        }
                    }
                    else
                    {
                        if (playerController.IsDead == true)
                        {
                            w.woundLevel = (int)HeadWoundType.Type7;
                        }
                    }
                }
                break;
            case (int)HeadWoundType.Type4:
                AudioManager.Instance.PlayTone(ToneType.headhit3);
                if (playerController.IsDead == true)
                {
                    w.woundLevel = (int)HeadWoundType.Type6;
                }
                break;
            case (int)HeadWoundType.Type5:
                AudioManager.Instance.PlayTone(ToneType.headhit3);
                if (playerController.IsDead == true)
                {
                    w.woundLevel = (int)HeadWoundType.Type6;
                }
                break;
            case (int)HeadWoundType.Type7:
                AudioManager.Instance.PlayTone(ToneType.headhit3);
                if (playerController.IsDead == true)
                {
                    w.woundLevel = (int)HeadWoundType.Type6;
                }
                break;
        }

        // Called even when the level did not change, so the same state is redrawn and the effect
        // is replayed.
        AddWound((HeadWoundType)w.woundLevel, true, eular);
    }

    /// <summary>
    /// Sets the visuals for a state, then on live hits plays the blood effect at the head. None
    /// matches no case and changes nothing visible. Only Type1 to Type3 receive hasEffect, so only
    /// they can add a knife.
    /// </summary>
    private void AddWound(HeadWoundType hwt, bool hasEffect = true, float angle = 0)
    {
        
        switch (hwt)
        {
            case HeadWoundType.Type1:
                State1(hasEffect);
                break;
            case HeadWoundType.Type2:
                State2(hasEffect);
                break;
            case HeadWoundType.Type3:
                State3(hasEffect);
                break;
            case HeadWoundType.Type4:
                State4();
                break;
            case HeadWoundType.Type5:
                State5();
                break;
            case HeadWoundType.Type6:
                State6();
                break;
            case HeadWoundType.Type7:
                State7();
                break;
        }

        if (hasEffect)
        {
            EffectManager.Instance.PlayShootEffect(EffectManager.EffectType.HeadShootBloodOmni, transform.position, Quaternion.identity);
            if (hwt < HeadWoundType.Type4)//不是死亡状态
            {
                playerController.ShotYell();
            }
        }
    }

    /// <summary>
    /// Shows blood1 on sprBlood1. The x offset's sign follows the side, so the mark sits on the
    /// same spot for mirrored enemies, and the Woman offset sits lower than the Man one.
    /// </summary>
    void State1(bool hasEffect)
    {
        sprBlood1.gameObject.SetActive(true);
        sprBlood1.sprite = blood1;
        // Each overlay is ordered one above the head renderer so it draws over the head.
        sprBlood1.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? -0.057f : 0.057f, -0.284f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? -0.107f : 0.107f, -0.334f, 0);
                break;
        }

        // Knives are attached only on live player hits in a ShootTheKnife level; replayed wounds
        // pass hasEffect false and skip this.
        if (playerController.playerType == PlayerType.Player && MainGameUIManager.Instance!= null && MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife && hasEffect)
        {
            playerController.AddKnife(sprBlood1.transform, sprBlood1.sortingOrder, false);
        }
    }
    /// <summary>
    /// Like State1 but with blood2 placed higher, e.g. y -0.084 instead of -0.284 for Man.
    /// </summary>
    void State2(bool hasEffect)
    {
        sprBlood1.gameObject.SetActive(true);
        sprBlood1.sprite = blood2;
        sprBlood1.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? -0.057f : 0.057f, -0.084f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? -0.107f : 0.107f, -0.185f, 0);
                break;
        }

        if (playerController.playerType == PlayerType.Player && MainGameUIManager.Instance!= null && MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife && hasEffect)
        {
            playerController.AddKnife(sprBlood1.transform, sprBlood1.sortingOrder, false);
        }
    }
    /// <summary>
    /// Swaps the head to head1 and adds blood3 on the second overlay. sprBlood1 is left as it was,
    /// so an earlier Type1 or Type2 mark stays visible. A Woman overlay sits at the head's origin.
    /// </summary>
    void State3(bool hasEffect)
    {
        spriteRenderer.sprite = head1;
        sprBlood2.gameObject.SetActive(true);
        sprBlood2.sprite = blood3;
        sprBlood2.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood2.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.021f : -0.021f, 0.072f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood2.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }

        if (playerController.playerType == PlayerType.Player && MainGameUIManager.Instance!= null && MainGameUIManager.Instance.LevelType == LevelType.ShootTheKnife && hasEffect)
        {
            playerController.AddKnife(sprBlood2.transform, sprBlood2.sortingOrder, false);
        }
    }

    /// <summary>
    /// Death state reached from Type1 or Type2: head2 with blood4 on sprBlood1 replaces any earlier
    /// first-overlay mark, and sprBlood2 is hidden.
    /// </summary>
    void State4()
    {
        spriteRenderer.sprite = head2;
        sprBlood1.gameObject.SetActive(true);
        sprBlood1.sprite = blood4;
        sprBlood1.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.017f : -0.017f, -0.115f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? -0.017f : 0.017f, -0.207f, 0);
                break;
        }

        sprBlood2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Death state reached from Type3: head5 with blood4 on sprBlood1 at the State4 spot. blood3
    /// stays on sprBlood2, moved slightly, e.g. Man y 0.039 instead of State3's 0.072.
    /// </summary>
    void State5()
    {
        spriteRenderer.sprite = head5;
        sprBlood1.gameObject.SetActive(true);
        sprBlood1.sprite = blood4;
        sprBlood1.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.017f : -0.017f, -0.115f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? -0.017f : 0.017f, -0.207f, 0);
                break;
		}
		sprBlood1.sortingOrder = spriteRenderer.sortingOrder + 1;

        sprBlood2.gameObject.SetActive(true);
        sprBlood2.sprite = blood3;
        sprBlood2.sortingOrder = spriteRenderer.sortingOrder + 1;

        sprBlood2.sortingOrder = spriteRenderer.sortingOrder + 1;
        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood2.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.023f : -0.023f, 0.039f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood2.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Final state after any further hit on a dead head: head4 with blood6 on sprBlood1, and
    /// sprBlood2 hidden.
    /// </summary>
    void State6()
    {
        spriteRenderer.sprite = head4;
        sprBlood1.gameObject.SetActive(true);
        sprBlood1.sprite = blood6;
        sprBlood1.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.098f : -0.098f, -0.299f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood1.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.053f : -0.053f, -0.366f, 0);
                break;
        }

        sprBlood2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Death state reached from a Type3 hit outside the window: head3 with blood5 on sprBlood2, and
    /// sprBlood1 left as it was.
    /// </summary>
    void State7 ()
    {
        spriteRenderer.sprite = head3;
        sprBlood2.gameObject.SetActive(true);
        sprBlood2.sprite = blood5;
        sprBlood2.sortingOrder = spriteRenderer.sortingOrder + 1;

        switch (playerController.SkType)
        {
            case SkeletonType.Man:
                sprBlood2.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.040f : -0.040f, -0.070f, 0);
                break;
            case SkeletonType.Woman:
                sprBlood2.transform.localPosition = new Vector3(playerController.playerType == PlayerType.Enemy ? 0.024f : -0.024f, -0.139f, 0);
                break;
        }
    }
}
