/*
 * Holds game-wide constants and layer IDs as static fields. Init must run before any layer field
 * is read, because until then those fields are 0; LayerMask.NameToLayer returns -1 for a name that
 * is not defined. SetLayerId applies a layer to a whole transform hierarchy.
 * VersionNameToVersionCode packs a dotted version into one integer. CameraManager overwrites
 * CameraDistance while the game runs.
 */
using UnityEngine;

public class Utility
{
	public static int PlayerBodyLayerId;
	public static int EnemyBodyLayerId;
	public static int GroundLayerId;
	public static int WallLayerId;
	public static int HipLayerId;
	public static int BulletPlayerId;
	public static int BulletEnemyId;
	public static int BloodLayerId;
	public static int BottleLayerId;
	public static int GunFighterInUISortingLayer;
	public static string LeaderboardId = "YOUR_LEADERBOARD_ID";
	public static string FIRST_PLAY = "first_play_game";
	public static int MAX_USER_LEVEL = 31;
	public static int MinAccuracyLevel = 1;
	public static int MaxAccuracyLevel = 20;
	public static float MaxHeadBlank = 3.0f;
	public static float MaxBodyBlank = 3.0f;
	/// <summary>
	/// CameraManager overwrites this from the camera's z position.
	/// </summary>
	public static float CameraDistance = 10.0f;
	public static int BulletRemoveTime = 2;
	public static float BulletWhizTime = 0.8f;
	public static float BulletShellRemoveTime = 5.0f;
	public static float HatFriction = 1.0f;
	public static float BodyFriction = 2.0f;
	public static float BodyBounce = 0.8f;
	public static float ShoseFriction = 0.1f;
	public static float HeadFriction = 0.1f;
	public static float GroundFriction = 0.2f;
	public static float BloodCount = 100;
	public static float BloodHeadShoot = 50;
	public static float BloodTrunkShoot = 20;
	public static float BloodBigarmShoot = 15;
	public static float BloodForearmShoot = 10;
	public static float BloodThighShoot = 15;
	public static float BloodShankShoot = 10;
	public static float BloodShoesShoot = 5;
	public static float ManBigarmFireShift = 22;
	public static float ManForeArmFireShift = 29;
	public static float ManHandFireShift = 6;
	public static float WomanBigarmFireShift = 30;
	public static float WomanForeArmFireShift = 52;
	public static float WomanHandFireShift = 19.51f;
	public static string StartGameSceneName = "startgame";
	/// <summary>
	/// BackgroundManager compares this with the active scene name.
	/// </summary>
	public static string MainGameSceneName = "maingame";
	public static string SwitchSceneName = "switchscene";

	public static void Init ()
	{
		PlayerBodyLayerId = LayerMask.NameToLayer ("body_player");
		EnemyBodyLayerId = LayerMask.NameToLayer ("body_enemy");
		GroundLayerId = LayerMask.NameToLayer ("ground");
		HipLayerId = LayerMask.NameToLayer ("hip");
		WallLayerId = LayerMask.NameToLayer ("wall");
		BulletPlayerId = LayerMask.NameToLayer ("bullet_player");
		BulletEnemyId = LayerMask.NameToLayer ("bullet_enemy");
		BottleLayerId = LayerMask.NameToLayer ("bottle");
		GunFighterInUISortingLayer = SortingLayer.NameToID ("gunfighter_in_ui");
	}

	/// <summary>
	/// These are values per hit type.
	/// </summary>
	public static int HeadShootAward = 4;
	public static int TrunkShootAward = 2;
	public static int ThighShootAward = 1;
	public static int ShankShootAward = 1;
	public static int BigarmShootAward = 1;
	public static int BottleShootAward = 2;
	public static int KnifeShootAward = 4;
	public static int AppleShootAward = 4;
	public static int BirdShootAward = 5;

	/// <summary>
	/// The method recurses depth-first, so every descendant gets the same layer.
	/// </summary>
	public static void SetLayerId (Transform tf, int layerId)
	{
		tf.gameObject.layer = layerId;
		foreach (Transform child in tf) {
			SetLayerId (child, layerId);
		}
	}

	/// <summary>
	/// "1.2.3" gives 10203. Parts after the first are expected to stay below 100, or codes overlap:
	/// "1.2.100" and "1.3.0" both give 10300. Fewer than three parts throw, non-numeric parts throw
	/// a FormatException, and any extra parts are ignored.
	/// </summary>
	public static int VersionNameToVersionCode(string versionName)
	{
		string[] chunkArray = versionName.Split (new char[]{ '.' });
		return int.Parse (chunkArray [0]) * 10000 + int.Parse (chunkArray [1]) * 100 + int.Parse (chunkArray [2]);
	}
}
