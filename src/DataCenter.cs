/*
 * Game-wide hub that owns the data layer, shared combat state and in-app billing. Awake publishes
 * the singleton, prepares two SQLite files in persistent storage and builds a level-to-enemy
 * lookup from inspector data. InitUserData must run before anything reads CurrentProfile or
 * CurrentShop, including RefreshDifficulty and a successful purchase. Start wires Google Play
 * billing, analytics and Play Games sign-in, and billing results then flow through the handlers
 * registered in OnEnable, which credit coins and lives and consume purchases so they can be bought
 * again.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.IO;
using System.Collections.Generic;
using System;
using GooglePlayGames;
using Umeng;

public class DataCenter : MonoBehaviour
{
	//Bullet
	public Bullet playerBulletPrefab;
	public Bullet enemyBulletPrefab;
	//Blood
	public Sprite bloodHead1;
	public Sprite bloodHead2;
	public Sprite bloodHead3;
	public Sprite bloodHead4;
	public Sprite bloodHead5;
	public Sprite bloodHead6;
	public Sprite bloodTrunkFront1;
	public Sprite bloodTrunkFront2;
	public Sprite bloodTrunkFront3;
	public Sprite bloodTrunkBack1;
	public Sprite bloodTrunkBack2;
	public Sprite bloodTrunkBack3;
	public Sprite bloodLimb1;
	public Sprite bloodLimb2;
	public Sprite bloodShoes;
	public Sprite bloodGround1;
	public Sprite bloodGround2;
	public Sprite bloodGround3;

	public Sprite knifeHalfSprite;
	//BulletShell
	public BulletShell bulletShellPrefab;

	[HideInInspector]
	public ToneType footStepSound;
	public static DataCenter Instance;
	[HideInInspector]
	public float ShadowRotationX;
	[HideInInspector]
	public Vector3 ShadowPosition;
	private DbAccess profileDbAccess;
	private DbAccess buildinDbAccess;
	private Profile currentProfile;
	private Shop currentShop;
	private EnemyDifficulty currentDifficulty;
	private int[] levelUnlockEnemy;
	public int[] LevelUnlockEnemy{ get{ return levelUnlockEnemy; } }
	[HideInInspector]
	public List<Wound> playerHeadWoundList = new List<Wound> ();
	[HideInInspector]
	public List<Wound> enemyHeadWoundList = new List<Wound> ();
	[HideInInspector]
	public List<Wound> playerWoundList = new List<Wound> ();
	[HideInInspector]
	public List<Wound> enemyWoundList = new List<Wound> ();

	public void ClearPlayerWounds()
	{
		playerHeadWoundList.Clear ();
		playerWoundList.Clear ();
	}
	public void ClearEnemyWounds()
	{
		enemyHeadWoundList.Clear ();
		enemyWoundList.Clear ();
	}
	void OnDestroy()
	{
		Instance = null;
	}
	public string[] playerName;
	public int[] playerUnlockLevel;
	public int[] userLevelValue;
	public string[] bonusLevelDetails;

    [HideInInspector]
    public PlayerController playerController;
    [HideInInspector]
    public PlayerController enemyController;

    [HideInInspector]
    public int enemyId;
    [HideInInspector]
    public int bgId;

    [HideInInspector]
    public bool needContinue;
    public DbAccess ProfileDbAccess { get { return profileDbAccess; } }
	public DbAccess BuildinDbAccess { get { return buildinDbAccess; } }
	private static string BUILDIN_DBKEY = "buildin_db_key";
	public Profile CurrentProfile{ get{ return currentProfile; } }
	public Shop CurrentShop{ get{ return currentShop; } }
	public EnemyDifficulty CurrentDifficulty{ get{ return currentDifficulty; } }
	void Awake()
	{
        Instance = this;
		Utility.Init ();
		// The object survives scene loads, so Instance stays valid until OnDestroy clears it.
		DontDestroyOnLoad (gameObject);
		Application.targetFrameRate = 40;
		string buildinPath = Application.persistentDataPath + "/buildin.db";
		string profilePath = Application.persistentDataPath + "/profile.db";
		Debug.Log (profilePath);
		// The profile database holds player data, so it is copied from Resources only when no file
		// exists yet and is never overwritten afterwards.
		if (!File.Exists (profilePath)) {
			TextAsset asset = Resources.Load ("database/profile", typeof(TextAsset)) as TextAsset;
			File.WriteAllBytes (profilePath, asset.bytes);
		}
		profileDbAccess = new DbAccess ("Data Source=" + profilePath);
		int localValue = Utility.VersionNameToVersionCode (Application.version);
		// The built-in database is recopied when no version code is stored, the stored one is
		// lower than the running app's, or the file is gone; saving the code afterwards skips the
		// copy on later launches of the same version.
		if (!PlayerPrefs.HasKey (BUILDIN_DBKEY) || PlayerPrefs.GetInt (BUILDIN_DBKEY) < localValue || !File.Exists(buildinPath)) {
			TextAsset asset = Resources.Load ("database/buildin", typeof(TextAsset)) as TextAsset;
			File.WriteAllBytes (buildinPath, asset.bytes);
			PlayerPrefs.SetInt (BUILDIN_DBKEY, localValue);
		}
		buildinDbAccess = new DbAccess ("Data Source=" + buildinPath);

        //construct enemy unlock level 
        levelUnlockEnemy = new int[Utility.MAX_USER_LEVEL];
        // Each player index is written at the level where it unlocks, then gaps are filled forward
        // with the last unlocked index. With playerUnlockLevel {0, 3, 7}, entries 3 and 7 get 1
        // and 2, then levels 1-2 become 0, 4-6 become 1 and 8 onward 2. Every unlock level must be
        // below Utility.MAX_USER_LEVEL.
        for (int i = 0; i < playerUnlockLevel.Length; i++)
        {
            levelUnlockEnemy[playerUnlockLevel[i]] = i;
        }
        for (int i = 1; i < levelUnlockEnemy.Length; i++)
        {
            if (levelUnlockEnemy[i] == 0)
            {
                levelUnlockEnemy[i] = levelUnlockEnemy[i - 1];
            }
        }
	}

	public void InitUserData (string userid)
	{
		currentProfile = Profile.CreateProfile (userid);
		currentShop = new Shop ();
	}

	/// <summary>
	/// Refreshs the difficulty.
	/// </summary>
	public EnemyDifficulty RefreshDifficulty ()
	{
		// Replaces the cached difficulty on each call, so CurrentDifficulty reflects the round at
		// the last refresh, not the live round.
		currentDifficulty = new EnemyDifficulty (currentProfile.round);
		return currentDifficulty;
	}
    [HideInInspector]
    public int[] IabCoinCountArray = { 1000, 2500, 6000, 13000, 30000, 60000, 200000 };
    [HideInInspector]
    public int[] IabLivesCountArray = { 5, 10, 20, 40, 80, 160, 400 };
    public string iabKey;
    [HideInInspector]
    public String[] IabIdArray = { "product1", "product2", "product3", "product4", "product5", "product6", "product7" };
    Dictionary<string, int> productIdIndexDic = new Dictionary<string, int>();

    void Start()
    {
        InitIab();
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Google Play");
        GooglePlayGames.PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
        });

    }
    /// <summary>
    /// Prefixes each product name in place with the bundle identifier and maps the full id to its
    /// index into the parallel arrays. It runs once from Start; a second run would prefix again,
    /// and Dictionary.Add throws on a repeated key.
    /// </summary>
    void InitIab()
    {
        GoogleIAB.init(iabKey);
        for (int i = 0; i < IabIdArray.Length; i++)
        {
            IabIdArray[i] = Application.bundleIdentifier + "." + IabIdArray[i];
            productIdIndexDic.Add(IabIdArray[i], i);
        }
        IsIabSupported();
    }
    public void QueryInventory()
    {
        GoogleIAB.queryInventory(IabIdArray);
    }
    public void IsIabSupported()
    {
        GoogleIAB.areSubscriptionsSupported();
    }

    public void BuyProduct(String pid)
    {
        GoogleIAB.purchaseProduct(pid);
    }
    public Action buyLivesCallback;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static billing events from calling
    /// into a disabled or destroyed instance.
    /// </summary>
    void OnEnable()
    {
        // Listen to billing events
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }
    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }
    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("-----------query inventory fail: "+error);
    }
    /// <summary>
    /// Consumes every purchase the store still reports as owned, making each product purchasable
    /// again; this handler credits nothing.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        for(int i = 0; i < purchases.Count; i++)
        {
            GoogleIAB.consumeProduct(purchases[i].productId);
        }
    }
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        string pid = purchase.productId;
        // Unknown product ids skip the reward and the consume, but the callback below still runs.
        if (productIdIndexDic.ContainsKey(pid))
        {
            int i = productIdIndexDic[pid];
            Profile profile = Instance.currentProfile;
            profile.coin += IabCoinCountArray[i];
            profile.lives += IabLivesCountArray[i];
            profile.SaveCoinAndLives();
            // Any successful purchase of a known product sets the no-ads flag.
            AdsManager.Instance.SetDontShowAds();

            GoogleIAB.consumeProduct(pid);
        }

        if(buyLivesCallback!=null)
        {
            buyLivesCallback.Invoke();
        }
    }
    void purchaseFailedEvent(string error, int response)
    {
        
        // buyLivesCallback fires on failure as well as success, so it cannot tell the caller which
        // happened.
        if (buyLivesCallback != null)
        {
            buyLivesCallback.Invoke();
        }      
        Debug.Log("----------purchaseFailedEvent: " + error + ", response: " + response);
        
    }
    /// <summary>
    /// Billing support triggers an inventory query, which leads to queryInventorySucceededEvent
    /// consuming owned items.
    /// </summary>
    void billingSupportedEvent()
    {
        Debug.Log("----------Bill Is Support");
        QueryInventory();
    }
    void billingNotSupportedEvent(string error)
    {
        Debug.Log("----------Bulling Is Not Support: " + error);
    }
}
