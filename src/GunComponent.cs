/*
 * Chooses which gun is equipped and shows it. FirstSet makes gunId the only gun in use in the
 * current shop. RefreshSprite loads the gun sprite and passes the gun's details to the parent
 * ArmController. The player's gun comes from the in-use flag and an enemy's from the current
 * difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunComponent : BodyComponent
{
    public int gunId = 0;

    /// <summary>
    /// 是否用在选角色界面
    /// </summary>
    public bool isChoseCharactor = false;

    void Start()
    {
        if(!isChoseCharactor)
            RefreshSprite();
    }

    /// <summary>
    /// Marks the gun at index gunId as in use, giving it one owned copy only if it was not already
    /// in use, and clears the flag on every other gun; only guns whose flag changed are saved.
    /// </summary>
    public void FirstSet()
    {
        List<Gun> gunList = DataCenter.Instance.CurrentShop.gunList;

        for (int i = 0; i < gunList.Count; i++)
        {
            Gun gun = gunList[i];
            if (i == gunId)
            {
                if (gun.inuse == 0)
                {
                    gun.inuse = 1;
                    gun.ownCount = 1;
                    gun.SaveToDatabase();
                }
                
            }
            else
            {
                if (gun.inuse == 1)
                {
                    gun.inuse = 0;
                    gun.SaveToDatabase();
                }
                
            }
        }
    }

    public void RefreshSprite()
    {
        List<Gun> gunList = DataCenter.Instance.CurrentShop.gunList;
        Gun gun = null;
        
        // If several guns are flagged in use, each is applied in turn and the last one wins.
        if (playerController.playerType == PlayerType.Player)
        {
            for(int i = 0;i<gunList.Count;i++)
            {
                gun = gunList[i];
                if (gun.inuse == 1)
                {
                    Sprite spr = Resources.Load<Sprite>("shop/item/gun" + i);
                    spriteRenderer.sprite = spr;

                    ArmController acFor = GetComponentInParent<ArmController>();
                    acFor.SetGunDetail(gun);
                }
            }
        }
        else
        {
            EnemyDifficulty difficulty = DataCenter.Instance.CurrentDifficulty;
            if (difficulty != null)
            {
                gun = gunList[difficulty.gunId];

                ArmController acFor = GetComponentInParent<ArmController>();
                acFor.SetGunDetail(gun);
                // The enemy sprite path uses gun.id, while the player path uses the list index.
                Sprite spr = Resources.Load<Sprite>("shop/item/gun" + gun.id);
                spriteRenderer.sprite = spr;
            }
        }
    }
}
