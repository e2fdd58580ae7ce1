using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every body part, hat and gun of a fighter.
/// </summary>
public class BodyComponent : MonoBehaviour
{
    public BodyType bodyType;
    [HideInInspector]
    public PlayerController playerController;
    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    [HideInInspector]
    public Rigidbody2D rgdbody2D;
    [HideInInspector]
    public List<Wound> woundList;

    void Awake()
    {
        playerController = GetComponentInParent<PlayerController>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        rgdbody2D = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// The head uses its own list; every other part shares the fighter's body list.
    /// </summary>
    protected void InitWoundList()
    {
        bool isPlayer = playerController.playerType == PlayerType.Player;
        if (bodyType == BodyType.Head)
        {
            woundList = isPlayer ? DataCenter.Instance.playerHeadWoundList : DataCenter.Instance.enemyHeadWoundList;
        }
        else
        {
            woundList = isPlayer ? DataCenter.Instance.playerWoundList : DataCenter.Instance.enemyWoundList;
        }
    }

    public virtual void Shooted(Transform bulletTransform)
    {
    }
}
