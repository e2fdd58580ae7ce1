/*
 * Keeps a static reference to the last manager that awoke, cleared when that manager is destroyed.
 * UpdateDuelStatus writes the player's shot-target count as text, so DataCenter's playerController
 * must be set before it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUIManager : MonoBehaviour
{
    public static MainGameUIManager Instance;
    public Text statusText;
    public LevelType LevelType;
    [HideInInspector]
    public int birdCount;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Shows how many targets the player has shot.
    /// </summary>
    public void UpdateDuelStatus()
    {
        statusText.text = DataCenter.Instance.playerController.BulletShootBottleCount + string.Empty;
    }
}
