// The start: does the engine's part (scene, prefabs, frames, collisions), plays one exchange of the
// duel and prints what the game computed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		string dataPath = args.Length > 0 ? args [0] : Path.Combine (Directory.GetCurrentDirectory (), "persistent");
		Directory.CreateDirectory (dataPath);
		EngineHost.SetPersistentDataPath (dataPath);

		SceneBuilder scene = new SceneBuilder ();
		scene.BuildMainScene (LevelType.Duel);
		DataCenter data = DataCenter.Instance;
		data.InitUserData ("1");
		data.RefreshDifficulty ();
		Profile profile = data.CurrentProfile;
		int coinsBefore = profile.coin;
		scene.BuildFighters (profile.playerId, data.LevelUnlockEnemy [profile.userLevel]);
		EngineHost.StepSeconds (0.5f);

		// The player's shots: the enemy's trunk, then its head, each hit from the left.
		Shoot (data, scene.Enemy.bodyComponent.transform);
		EngineHost.StepSeconds (0.25f);
		Shoot (data, scene.Enemy.GetComponentInChildren<HeadComponent> ().transform);
		EngineHost.StepSeconds (1);

		Profile saved = Profile.CreateProfile ("1");
		Console.WriteLine ("Enemy health: " + scene.Enemy.BloodCount + " of " + Utility.BloodCount + (scene.Enemy.IsDead ? " (dead)" : string.Empty));
		Console.WriteLine ("Enemy wounds: " + Describe (data.enemyWoundList) + "; head wounds: " + Describe (data.enemyHeadWoundList));
		Console.WriteLine ("Coins before: " + coinsBefore + ", after: " + saved.coin + " (saved); XP " + saved.currentXp + ", level " + saved.userLevel);
		List<string> tones = new List<string> ();
		foreach (string path in AndroidNativeAudio.PlayedPaths) {
			tones.Add (Path.GetFileNameWithoutExtension (path));
		}
		Console.WriteLine ("Tones played: " + string.Join (", ", tones));
	}

	/// <summary>
	/// A bullet of the player's just left of the part, flying right, delivered to the part as the
	/// physics engine would.
	/// </summary>
	static void Shoot (DataCenter data, Transform part)
	{
		Bullet bullet = UnityEngine.Object.Instantiate (data.playerBulletPrefab);
		bullet.transform.position = part.position + new Vector3 (-0.25f, 0, 0);
		bullet.rigidBody.velocity = new Vector2 (40, 0);
		EngineHost.Collide (bullet.gameObject, part.gameObject);
	}

	static string Describe (List<Wound> wounds)
	{
		List<string> parts = new List<string> ();
		foreach (Wound wound in wounds) {
			parts.Add (wound.bodyType + " level " + wound.woundLevel);
		}
		return parts.Count == 0 ? "none" : string.Join (", ", parts);
	}
}
