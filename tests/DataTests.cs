using System.Collections.Generic;
using System.Data;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up data, profile, shop, fighter gear, enemy difficulty and utility (jobs 1–5 and 22).
/// </summary>
public class DataTests : GameTest
{
	/// <summary>
	/// PlayerPrefs key holding the version code of the copied built-in database; a first start
	/// stores 10000, and the start-up test varies it to decide whether buildin.db is copied again.
	/// </summary>
	const string BuildinKey = "buildin_db_key";

	/// <summary>
	/// The main scene (DataCenter awake), then user 1's profile and shop.
	/// </summary>
	void StartData ()
	{
		Scene.BuildMainScene ();
		DataCenter.Instance.InitUserData ("1");
	}

	/// <summary>
	/// A new run of the application on the same device: the engine reset, the persistent folder and
	/// the stored built-in version code (none when null) kept.
	/// </summary>
	void Restart (int? storedCode)
	{
		// Reset clears PlayerPrefs and the data path, so the path must be set again and the stored
		// code written back after it; with null the key stays unset, as on a device that never
		// stored one.
		EngineHost.Reset ();
		EngineHost.SetPersistentDataPath (DataPath);
		if (storedCode != null) {
			PlayerPrefs.SetInt (BuildinKey, storedCode.Value);
		}
		StartData ();
	}

	static int ReadInt (DbAccess db, string table, string column, string condition)
	{
		// Asserts that a row exists, so a missing row fails the test instead of throwing on
		// GetInt32; only the first matching row is read.
		using (IDataReader reader = db.ReadFullTable (table, condition)) {
			Assert.True (reader.Read ());
			return reader.GetInt32 (reader.GetOrdinal (column));
		}
	}

	/// <summary>
	/// "inuse,count" of every equipment row of user 1 with this eid and id.
	/// </summary>
	static List<string> EquipmentRows (int eid, int id)
	{
		List<string> rows = new List<string> ();
		// Every matching row is collected, not just the first, so a save that inserted a duplicate
		// shows up as a second entry. The gun test reads eid 1 and the hat test eid 0.
		using (IDataReader reader = DataCenter.Instance.ProfileDbAccess.ReadFullTable ("equipment", "where userid=1 and eid=" + eid + " and id=" + id)) {
			while (reader.Read ()) {
				rows.Add (reader.GetInt32 (reader.GetOrdinal ("inuse")) + "," + reader.GetInt32 (reader.GetOrdinal ("count")));
			}
		}
		return rows;
	}

	[Fact]
	public void Job01_StartUpData_CopiesDatabasesAndLoadsProfileAndShop ()
	{
		Scene.BuildMainScene ();
		Assert.True (File.Exists (Path.Combine (DataPath, "profile.db")));
		Assert.True (File.Exists (Path.Combine (DataPath, "buildin.db")));
		// After the first copy the stored code is 10000; in the start-up test, stored codes of
		// 10000 and above keep the local copy.
		Assert.Equal (10000, PlayerPrefs.GetInt (BuildinKey));
		DataCenter.Instance.InitUserData ("1");
		Profile profile = DataCenter.Instance.CurrentProfile;
		Assert.Equal ("1", profile.userid);
		Assert.Equal (5, profile.lives);
		Shop shop = DataCenter.Instance.CurrentShop;
		Assert.Equal (15, shop.gunList.Count);
		Assert.Equal (5, shop.hatList.Count);
		// Index 14 is the last of the 15 guns.
		Assert.Equal (6000, shop.gunList [14].cost);
	}

	[Fact]
	public void Job02_Profile_EachSaveWritesItsColumns ()
	{
		StartData ();
		Profile profile = DataCenter.Instance.CurrentProfile;
		profile.coin = 11;
		profile.SaveCoin ();
		// CreateProfile rereads from profile.db, so each check proves the save reached the
		// database.
		Assert.Equal (11, Profile.CreateProfile ("1").coin);
		profile.lives = 12;
		profile.SaveLives ();
		Assert.Equal (12, Profile.CreateProfile ("1").lives);
		profile.coin = 13;
		profile.currentXp = 14;
		profile.SaveCoinAndXp ();
		Profile saved = Profile.CreateProfile ("1");
		Assert.Equal (new[] { 13, 14 }, new[] { saved.coin, saved.currentXp });
		profile.coin = 15;
		profile.lives = 16;
		profile.SaveCoinAndLives ();
		profile.currentScore = 17;
		profile.round = 18;
		profile.SaveCurrentScoreAndRound ();
		profile.highScore = 19;
		profile.SaveHighScore ();
		profile.userLevel = 20;
		profile.currentXp = 21;
		profile.SaveUserLevelAndXp ();
		profile.SavePlayerId (3);
		saved = Profile.CreateProfile ("1");
		// Checked together after all saves, so a later save that rewrote another save's columns
		// with stale values would break this.
		Assert.Equal (new[] { 15, 16, 17, 18, 19, 20, 21, 3 },
			new[] { saved.coin, saved.lives, saved.currentScore, saved.round, saved.highScore, saved.userLevel, saved.currentXp, saved.playerId });
	}

	[Fact]
	public void Job03_Shop_CatalogueWithProfileEquipment ()
	{
		StartData ();
		Shop shop = DataCenter.Instance.CurrentShop;
		shop.gunList [4].inuse = 1;
		shop.gunList [4].ownCount = 2;
		shop.gunList [4].SaveToDatabase ();
		shop.hatList [2].inuse = 1;
		shop.hatList [2].ownCount = 1;
		shop.hatList [2].SaveToDatabase ();

		// A new Shop rereads the catalogue (cost, bullets, interval, unlock level) from buildin.db
		// and inuse/ownCount from profile.db.
		Shop reloaded = new Shop ();
		Gun gun = reloaded.gunList [4];
		Assert.Equal (new object[] { 4, 600, 8, 0.4f, 4, 1, 2 }, new object[] { gun.id, gun.cost, gun.bulletCount, gun.interval, gun.unlockLevel, gun.inuse, gun.ownCount });
		Hat hat = reloaded.hatList [2];
		Assert.Equal (new[] { 2, 400, 5, 1, 1 }, new[] { hat.id, hat.cost, hat.unlockLevel, hat.inuse, hat.ownCount });
		// Items not saved keep inuse and ownCount at 0.
		Assert.Equal (0, reloaded.gunList [2].inuse + reloaded.gunList [2].ownCount + reloaded.hatList [4].inuse);
	}

	[Fact]
	public void Job04_FighterGear_InUseItemsShownAndEnemyGunFromDifficulty ()
	{
		StartData ();
		DataCenter.Instance.CurrentProfile.round = 60; // gun index 3
		DataCenter.Instance.RefreshDifficulty ();
		Scene.BuildFighters (1, 0);
		// FirstPlaySet is expected to clear this flag and put gun 1 in use: the saved shop then
		// has gun 1 in use and owned, gun 0 not in use, and exactly one gun and one hat in use.
		DataCenter.Instance.CurrentShop.gunList [0].inuse = 1; // a gun in use before: FirstSet takes it off
		Scene.Player.FirstPlaySet ();
		// One engine step lets the fighters' components run their start-up before their sprites
		// and arms are read.
		EngineHost.Step ();

		GunComponent playerGun = Scene.Player.GetComponentInChildren<GunComponent> ();
		Assert.Equal ("shop/item/gun1", playerGun.spriteRenderer.sprite.name);
		Assert.Equal ("shop/item/hat1", Scene.Player.GetComponentInChildren<HatComponent> ().spriteRenderer.sprite.name);
		ArmController playerArm = playerGun.GetComponentInParent<ArmController> ();
		Assert.Equal (6, playerArm.bulletCount);
		// Gun 1's values, 6 bullets at 0.45 seconds; the enemy's gun 3 gives 7 bullets.
		Assert.Equal (0.45f, playerArm.interval);
		GunComponent enemyGun = Scene.Enemy.GetComponentInChildren<GunComponent> ();
		Assert.Equal ("shop/item/gun3", enemyGun.spriteRenderer.sprite.name);
		Assert.Equal (7, enemyGun.GetComponentInParent<ArmController> ().bulletCount);

		Shop saved = new Shop ();
		Assert.Equal (new[] { 1, 1, 0, 1, 1 }, new[] { saved.gunList [1].inuse, saved.gunList [1].ownCount, saved.gunList [0].inuse, saved.hatList [1].inuse, saved.hatList [1].ownCount });
		Assert.Single (saved.gunList, gun => gun.inuse == 1);
		Assert.Single (saved.hatList, hat => hat.inuse == 1);
	}

	[Fact]
	public void Job05_EnemyDifficulty_FromProfileRound ()
	{
		StartData ();
		DataCenter.Instance.CurrentProfile.round = 347;
		EnemyDifficulty difficulty = DataCenter.Instance.RefreshDifficulty ();
		// RefreshDifficulty both returns the new difficulty and stores that same instance.
		Assert.Same (difficulty, DataCenter.Instance.CurrentDifficulty);
		// Round 347: 347 mod 5 = 2 gives draw time 0.6, 347 mod 20 = 7 gives accuracy 8, (347 −
		// 300) / 20 = 2 gives gun 2, and the second block of 300 rounds gives stamina 0.2.
		Assert.Equal (0.6f, difficulty.drawGunTime);
		Assert.Equal (8, difficulty.accuracy);
		Assert.Equal (2, difficulty.gunId);
		Assert.Equal (0.2f, difficulty.stamina);
	}

	[Fact]
	public void Job22_Utility_LayerIdsHierarchyLayerAndVersionCode ()
	{
		// Every id is set to -5 first so Init must overwrite each one.
		Utility.PlayerBodyLayerId = Utility.EnemyBodyLayerId = Utility.GroundLayerId = Utility.HipLayerId = Utility.WallLayerId = -5;
		Utility.BulletPlayerId = Utility.BulletEnemyId = Utility.BottleLayerId = Utility.GunFighterInUISortingLayer = -5;
		Utility.Init ();
		Assert.Equal (new[] { 8, 9, 10, 11, 12, 13, 14, 15, 2 }, new[] {
			Utility.PlayerBodyLayerId, Utility.EnemyBodyLayerId, Utility.GroundLayerId, Utility.HipLayerId, Utility.WallLayerId,
			Utility.BulletPlayerId, Utility.BulletEnemyId, Utility.BottleLayerId, Utility.GunFighterInUISortingLayer });

		GameObject root = new GameObject ("root");
		GameObject child = new GameObject ("child");
		GameObject grandchild = new GameObject ("grandchild");
		child.transform.SetParent (root.transform, false);
		grandchild.transform.SetParent (child.transform, false);
		// Setting the root's layer reaches the grandchild too, so SetLayerId walks the whole
		// subtree.
		Utility.SetLayerId (root.transform, 9);
		Assert.Equal (new[] { 9, 9, 9 }, new[] { root.layer, child.layer, grandchild.layer });

		// 1·10000 + 2·100 + 3 = 10203.
		Assert.Equal (10203, Utility.VersionNameToVersionCode ("1.2.3"));
	}

	[Fact]
	public void StartUp_BuildinCopiedWhenOlderOrMissing_ProfileOnlyWhenAbsent ()
	{
		StartData ();
		Profile profile = DataCenter.Instance.CurrentProfile;
		profile.coin = 77;
		profile.SaveCoin ();
		// The stored version code (none: null), whether buildin.db is deleted, whether it is copied again.
		var cases = new (int? code, bool deleted, bool copied)[] {
			(10000, false, false), (10001, false, false), (9999, false, true), (null, false, true), (10000, true, true)
		};
		foreach (var c in cases) {
			// Gun 0's cost is 0 in a fresh copy, so reading 1 after the restart shows the local
			// copy was kept.
			DataCenter.Instance.BuildinDbAccess.UpdateInto ("gun", new[] { "cost" }, new[] { 1 }, "id=0"); // marks the local copy
			if (c.deleted) {
				File.Delete (Path.Combine (DataPath, "buildin.db"));
			}
			Restart (c.code);
			Assert.Equal (c.copied ? 0 : 1, ReadInt (DataCenter.Instance.BuildinDbAccess, "gun", "cost", "where id=0"));
			// Only uncopied cases have a non-null code, which is kept as stored; a copy stores
			// 10000.
			Assert.Equal (c.copied ? 10000 : c.code, PlayerPrefs.GetInt (BuildinKey));
			// Coin 77 survives every restart, including those that recopy buildin.db, so
			// profile.db is kept once it exists.
			Assert.Equal (77, DataCenter.Instance.CurrentProfile.coin);
		}
	}

	[Fact]
	public void StartUp_LevelUnlockEnemyGapsTakeTheLevelBelow ()
	{
		Scene.BuildMainScene (); // characters unlock at levels 0, 3, 6, 10
		int[] expected = new int[Utility.MAX_USER_LEVEL];
		for (int level = 0; level < expected.Length; level++) {
			// Levels between unlocks take the last unlock at or below them: level 7 gives 2, level
			// 10 gives 3.
			expected [level] = level < 3 ? 0 : level < 6 ? 1 : level < 10 ? 2 : 3;
		}
		Assert.Equal (expected, DataCenter.Instance.LevelUnlockEnemy);
	}

	[Fact]
	public void Profile_NonNumericOrUnknownIdGivesNull ()
	{
		StartData ();
		Assert.Null (Profile.CreateProfile ("abc"));
		// Neither an id that is not a number nor one with extra text after the number loads a
		// profile; id 2 has no row.
		Assert.Null (Profile.CreateProfile ("1 or 1=1"));
		Assert.Null (Profile.CreateProfile ("2"));
	}

	[Fact]
	public void Equipment_SaveInsertsOnlyWhenNoRowMatched ()
	{
		StartData ();
		Gun gun = DataCenter.Instance.CurrentShop.gunList [3];
		Hat hat = DataCenter.Instance.CurrentShop.hatList [3];
		gun.ownCount = 1;
		gun.SaveToDatabase ();
		hat.ownCount = 1;
		hat.SaveToDatabase ();
		gun.inuse = 1;
		gun.ownCount = 2;
		// The second save of each item updates the row the first one inserted, so one row remains
		// with the latest inuse and count.
		gun.SaveToDatabase ();
		hat.inuse = 1;
		hat.ownCount = 3;
		hat.SaveToDatabase ();
		Assert.Equal (new[] { "1,2" }, EquipmentRows (1, 3));
		Assert.Equal (new[] { "1,3" }, EquipmentRows (0, 3));
	}

	[Fact]
	public void Difficulty_CyclesWithRoundsAndCapsAtMaxLevel ()
	{
		// round, draw time, accuracy, gun id, stamina
		var cases = new (int round, float draw, int accuracy, int gunId, float stamina)[] {
			(0, 1f, 2, 0, 0f), (4, 0.2f, 2, 0, 0f), (5, 1f, 8, 0, 0f), (19, 0.2f, 18, 0, 0f), (20, 1f, 2, 1, 0f),
			(299, 0.2f, 18, 14, 0f), (300, 1f, 2, 0, 0.2f), (899, 0.2f, 18, 14, 0.4f),
			(EnemyDifficulty.MAXLEVEL, 0.2f, 18, 14, 0.4f), (5000, 0.2f, 18, 14, 0.4f)
		};
		foreach (var c in cases) {
			// Draw time cycles every 5 rounds (1 down to 0.2), accuracy every 20 (2 to 18), gun id
			// rises every 20 rounds to 14 and restarts every 300 while stamina steps 0, 0.2, 0.4;
			// rounds 899 and above all give the last values.
			EnemyDifficulty difficulty = new EnemyDifficulty (c.round);
			Assert.Equal ((c.draw, c.accuracy, c.gunId, c.stamina), (difficulty.drawGunTime, difficulty.accuracy, difficulty.gunId, difficulty.stamina));
		}
	}
}
