using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine (PlayerPrefs cleared) with its own persistent data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine (Path.GetTempPath (), "duel-tests", Guid.NewGuid ().ToString ("N"));
	protected readonly SceneBuilder Scene = new SceneBuilder ();

	protected GameTest ()
	{
		EngineHost.Reset ();
		Directory.CreateDirectory (DataPath);
		EngineHost.SetPersistentDataPath (DataPath);
	}

	/// <summary>
	/// The main scene, the profile and shop of user 1, the difficulty, then both fighters started.
	/// </summary>
	protected void StartGame (LevelType levelType = LevelType.Duel, int playerCharacter = 0, int enemyCharacter = 1)
	{
		Scene.BuildMainScene (levelType);
		DataCenter.Instance.InitUserData ("1");
		DataCenter.Instance.RefreshDifficulty ();
		Scene.BuildFighters (playerCharacter, enemyCharacter);
		EngineHost.Step ();
	}

	/// <summary>
	/// A bullet placed at offset from the part (in the part's own space), delivered to it as a collision.
	/// </summary>
	protected static Bullet Shoot (Transform part, Vector3 offset, bool byPlayer = true)
	{
		Bullet bullet = UnityEngine.Object.Instantiate (byPlayer ? DataCenter.Instance.playerBulletPrefab : DataCenter.Instance.enemyBulletPrefab);
		bullet.transform.position = part.TransformPoint (offset);
		bullet.rigidBody.velocity = new Vector2 (byPlayer ? 40 : -40, 0);
		EngineHost.Collide (bullet.gameObject, part.gameObject);
		return bullet;
	}

	public void Dispose ()
	{
		EngineHost.Reset ();
		Directory.Delete (DataPath, true);
	}
}
