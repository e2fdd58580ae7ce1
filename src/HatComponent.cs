/*
 * Chooses and shows the equipped hat: FirstSet leaves hatId as the only hat in use in the current
 * shop and saves the changes, and RefreshSprite loads the sprite of the hat flagged in use.
 */
using UnityEngine;
using System.Collections.Generic;

public class HatComponent : BodyComponent
{
    public int hatId = 0;

    /// <summary>
    /// 是否用在选角色界面
    /// </summary>
    [HideInInspector]
    public bool isChoseCharactor = false;
    void Start()
    {
        if (!isChoseCharactor)
            RefreshSprite();
    }

    /// <summary>
    /// Only hats whose flag changes are saved, and the chosen hat gets ownCount 1 only when it was
    /// not in use.
    /// </summary>
    public void FirstSet()
    {
        List<Hat> hatlist = DataCenter.Instance.CurrentShop.hatList;

        for (int i = 0; i < hatlist.Count;i++ )
        {
            Hat hat = hatlist[i];
            if (i == hatId)
            {
                if (hat.inuse == 0)
                {
                    hat.inuse = 1;
                    hat.ownCount = 1;
                    hat.SaveToDatabase();
                }
                
            }
            else
            {
                if (hat.inuse == 1)
                {
                    hat.inuse = 0;
                    hat.SaveToDatabase();
                }
                
            }
        }
    }

    public void RefreshSprite()
    {
        List<Hat> hatlist = DataCenter.Instance.CurrentShop.hatList;
        
        // With several hats in use the last one's sprite stays; with none the sprite is left
        // unchanged.
        for (int i = 0; i < hatlist.Count;i++ )
        {
            if (hatlist[i].inuse == 1)
            {
                Sprite spr = Resources.Load<Sprite>("shop/item/hat" + i);
                spriteRenderer.sprite = spr;
            }
        }
    }
}
