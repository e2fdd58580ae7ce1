/*
 * Checks what hits do to the fighters of a game begun with StartGame: health lost and coins paid,
 * wounds recorded in DataCenter and redrawn as blood sprites, head states, stiffening after a
 * fall, ground splashes, and the knife and bird rounds. Most tests wrap one action in Tones, which
 * also runs six frames so that batched sounds come out, and then read the scene. Hits are aimed
 * with At, which turns a hit angle into a local point for Shoot. HitPart adds the health and coin
 * checks and returns the part's newest child sprite. BodyTable and a head state table drive the
 * two theories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Hits on the fighters (body parts, head, hip), blood splashes, the knife and bird rounds.
/// Hit angles are Quaternion.FromToRotation(up, localHit).eulerAngles.z: 90 is the part's local left.
/// </summary>
public class HitTests : GameTest
{
	/// <summary>
	/// Per body part: health lost, coins paid by an enemy hit, and per arc (an angle inside it) the
	/// enemy's recorded woundLevel, its sprite and whether it is a back wound. The player, drawn
	/// mirrored, gets the same wound from the mirrored angle 360 - angle.
	/// </summary>
	static readonly (Type part, float blood, int award, (float angle, int level, string sprite, bool back)[] arcs)[] BodyTable = {
		(typeof(TrunkComponent), 20, 2, new[] {
			(30f, 6, "trunk_front1", false), (90f, 7, "trunk_front2", false), (150f, 8, "trunk_front3", false),
			(210f, 9, "trunk_back3", true), (270f, 10, "trunk_back2", true), (330f, 11, "trunk_back1", true) }),
		(typeof(BigarmComponent), 15, 1, LimbArcs),
		(typeof(ForearmComponent), 10, 0, new[] { (90f, 0, "limb2", false), (270f, 1, "limb2", true) }),
		(typeof(ThighComponent), 15, 1, LimbArcs),
		(typeof(ShankComponent), 10, 1, LimbArcs),
		(typeof(ShoesComponent), 5, 0, new[] { (90f, 0, "shoes", false), (270f, 0, "shoes", false) }),
	};

	/// <summary>
	/// Built anew on each read, so every row gets its own array. Levels do not rise with the angle:
	/// the front arcs at 50 and 140 give 0 and 1, the back arcs at 220 and 310 give 3 and 2.
	/// </summary>
	static (float, int, string, bool)[] LimbArcs => new[] {
		(50f, 0, "limb1", false), (140f, 1, "limb2", false), (220f, 3, "limb2", true), (310f, 2, "limb1", true) };

	[Fact]
	public void Job06_BodyHit_WoundsPaysRecordsAndRedraws ()
	{
		StartGame ();
		int coins = DataCenter.Instance.CurrentProfile.coin;
		Transform trunk = Scene.Enemy.GetComponentInChildren<TrunkComponent> ().transform;
		// Angle 90 on the trunk lies in the arc that BodyTable maps to level 7 and trunk_front2,
		// the values checked below.
		List<string> tones = Tones (() => Shoot (trunk, At (90)));

		// 80 is the starting 100 less the trunk's 20.
		Assert.Equal (80, Scene.Enemy.BloodCount);
		// Read back from the saved profile, so the two coins must be stored, not only held in
		// CurrentProfile.
		Assert.Equal (coins + 2, Profile.CreateProfile ("1").coin);
		Wound wound = Assert.Single (DataCenter.Instance.enemyWoundList);
		Assert.Equal (BodyType.Trunk, wound.bodyType);
		Assert.Equal (7, wound.woundLevel);
		SpriteRenderer drawn = LastChild (trunk);
		Assert.Equal ("blood/trunk_front2", drawn.sprite.name);
		// Enemy trunk wounds are always drawn flipped.
		Assert.True (drawn.flipX);
		Assert.Equal (new Vector3 (-0.156f, -0.079f, 0), drawn.transform.localPosition);
		// Shot tones have number names; 92 to 100 is the range Job09 in ServiceTests sees for
		// pistol shots.
		Assert.Contains (tones, tone => int.TryParse (tone, out int id) && id >= 92 && id <= 100);
		string[] effects = Scene.EffectManager.GetComponentsInChildren<ParticleWrapper> ().Select (effect => effect.name).ToArray ();
		Assert.Contains (effects, name => name.StartsWith ("HeadShootBloodDirectional"));
		Assert.Contains (effects, name => name.StartsWith ("CoinBurst"));

		// The part of a fighter started later draws the recorded wound again.
		PlayerController again = Scene.BuildFighter (PlayerType.Enemy, 1);
		again.gameObject.SetActive (true);
		EngineHost.Step ();
		Assert.Equal ("blood/trunk_front2", LastChild (again.GetComponentInChildren<TrunkComponent> ().transform).sprite.name);
	}

	[Fact]
	public void Job07_HeadHit_StateToneYellHeadshotAndRestore ()
	{
		StartGame ();
		int coins = DataCenter.Instance.CurrentProfile.coin;
		HeadComponent head = Scene.Enemy.GetComponentInChildren<HeadComponent> ();
		List<string> tones = Tones (() => Shoot (head.transform, At (90)));

		// A head hit takes 50 of the starting 100 and pays 4 coins, twice a trunk hit.
		Assert.Equal (50, Scene.Enemy.BloodCount);
		Assert.Equal (coins + 4, DataCenter.Instance.CurrentProfile.coin);
		Assert.True (Scene.Player.achieveHeadShot);
		// Level 2 is the enemy row (0, 90, alive) of the head state table, and firstOverlay[2]
		// there is head2, checked below.
		Assert.Equal (2, Assert.Single (DataCenter.Instance.enemyHeadWoundList).woundLevel);
		Assert.Contains ("headhit1", tones);
		Assert.Contains ("yell", tones);
		Assert.True (Overlay (head, 1).gameObject.activeSelf);
		Assert.Equal ("blood/head2", Overlay (head, 1).sprite.name);
		Assert.True (Overlay (head, 1).flipX);

		PlayerController again = Scene.BuildFighter (PlayerType.Enemy, 1);
		again.gameObject.SetActive (true);
		EngineHost.Step ();
		SpriteRenderer restored = Overlay (again.GetComponentInChildren<HeadComponent> (), 1);
		Assert.True (restored.gameObject.activeSelf);
		Assert.Equal ("blood/head2", restored.sprite.name);

		// The player's Type2 and Type3 replayed where no main-game UI is up.
		UnityEngine.Object.Destroy (Scene.CameraManager);
		UnityEngine.Object.Destroy (Scene.MainGameUI.gameObject);
		EngineHost.Step ();
		foreach (int level in new[] { 2, 3 }) {
			DataCenter.Instance.playerHeadWoundList.Clear ();
			DataCenter.Instance.playerHeadWoundList.Add (new Wound { bodyType = BodyType.Head, woundLevel = level });
			PlayerController player = Scene.BuildFighter (PlayerType.Player, 0);
			player.gameObject.SetActive (true);
			EngineHost.Step ();
			// The overlay index is level - 1: level 2 shows head2 on overlay 1 and level 3 shows
			// head3 on overlay 2, as in firstOverlay[2] and secondOverlay[3].
			Assert.Equal ("blood/head" + level, Overlay (player.GetComponentInChildren<HeadComponent> (), level - 1).sprite.name);
		}
	}

	[Fact]
	public void Job08_Falling_GroundContactStiffensThenFrees ()
	{
		StartGame ();
		HipComponent hip = Scene.Enemy.GetComponentInChildren<HipComponent> ();
		Rigidbody2D body = hip.GetComponent<Rigidbody2D> ();
		// Here the ground object is the first argument and the hip the second.
		List<string> tones = Tones (() => EngineHost.Collide (Ground (), hip.gameObject));

		Assert.Contains ("bodyfall", tones);
		Assert.True (Scene.Enemy.backArmController.gameObject.activeSelf);
		// Constraints stay free at contact and are set only later: after 0.1 s, position X and
		// rotation are frozen.
		Assert.Equal (RigidbodyConstraints2D.None, body.constraints);
		EngineHost.StepSeconds (0.1f);
		Assert.Equal (RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, body.constraints);
		// These narrow limits belong to the stiffened state; DeFreenzeHip below puts back the
		// wider -30..30 and -40..40.
		AssertLimits (Scene.Enemy.bodyJoint, -40, -30);
		AssertLimits (Scene.Enemy.headJoint, -30, -25);

		hip.DeFreenzeHip ();
		Assert.Equal (RigidbodyConstraints2D.None, body.constraints);
		AssertLimits (Scene.Enemy.bodyJoint, -30, 30);
		AssertLimits (Scene.Enemy.headJoint, -40, 40);
	}

	[Fact]
	public void Job14_BloodSplash_GroundSpriteAtFirstPointAndTone ()
	{
		StartGame ();
		// A fixed seed makes the random splash sprites and tones repeat from run to run.
		UnityEngine.Random.InitState (7);
		HashSet<string> sprites = new HashSet<string> ();
		// Head particles and body particles are run in turn, 15 splashes each.
		foreach (bool isHead in new[] { true, false }) {
			ParticleSystem system = Scene.BuildBloodParticle (isHead, Vector3.zero).GetComponent<ParticleSystem> ();
			EngineHost.Step ();
			for (int i = 0; i < 15; i++) {
				GameObject splash = null;
				List<string> tones = Tones (() => {
					// Each collision hits at x = i, so each splash can be told from the last by
					// where it lands.
					EngineHost.ParticleCollide (system, Ground (), new Vector3 (i, -3, 0), new Vector3 (9, 9, 0));
					// The newest scene object is taken as the splash made by this collision.
					splash = SceneObjects ().Last ();
				});
				Assert.Equal (new Vector3 (i, -3, 0), splash.transform.position);
				SpriteRenderer renderer = splash.GetComponent<SpriteRenderer> ();
				Assert.Equal ("blood", renderer.sortingLayerName);
				sprites.Add (renderer.sprite.name);
				// Exactly one tone per splash: 98 to 102 for head blood, 95 to 97 for body blood.
				Assert.InRange (int.Parse (Assert.Single (tones)), isHead ? 98 : 95, isHead ? 102 : 97);
			}
		}
		// Over the 30 seeded splashes all three ground sprites turn up, and no others.
		Assert.Equal (new[] { "blood/ground1", "blood/ground2", "blood/ground3" }, sprites.OrderBy (name => name));
	}

	[Fact]
	public void Job17_KnifeRound_ShotBreaksGroundSticksPlayerWounded ()
	{
		// Coins and the KnifeShoot pool are read first so the checks below can compare against
		// them.
		StartGame (LevelType.ShootTheKnife);
		Profile profile = DataCenter.Instance.CurrentProfile;
		int coins = profile.coin;
		int pooled = Pooled ("KnifeShoot");
		Knife knife = Scene.BuildKnife (new Vector3 (0, 2, 0));
		// The knife is given a speed so that the zero velocity checked after the shot shows the
		// hit stopped it.
		knife.rigidBody.velocity = new Vector2 (-10, 0);
		Bullet bullet = UnityEngine.Object.Instantiate (DataCenter.Instance.playerBulletPrefab);
		List<string> tones = Tones (() => EngineHost.Collide (bullet.gameObject, knife.gameObject));

		// Unity's overloaded == makes a destroyed object equal null, so this checks the bullet was
		// destroyed within the six frames Tones runs.
		Assert.True (bullet == null);
		Assert.Equal (Vector2.zero, knife.rigidBody.velocity);
		// One KnifeShoot effect has left the pool's children.
		Assert.Equal (pooled - 1, Pooled ("KnifeShoot"));
		Assert.Equal (coins + 4, profile.coin);
		// A shot knife counts as a hit bottle, and the status text shows the count.
		Assert.Equal (1, Scene.Player.BulletShootBottleCount);
		Assert.Equal ("1", Scene.MainGameUI.statusText.text);
		Assert.Contains (tones, tone => tone == "112" || tone == "113" || tone == "114");

		Knife fallen = Scene.BuildKnife (new Vector3 (2, -2, 0));
		// Tilted 40 degrees, so that the identity rotation checked below shows the landing
		// straightens the knife.
		fallen.transform.localRotation = Quaternion.Euler (0, 0, 40);
		EngineHost.Collide (fallen.gameObject, Ground ());
		// Landing swaps in the knife2 sprite, makes the body kinematic and moves the knife from y
		// -2 to -2.64.
		Assert.Same (fallen.knife2, fallen.GetComponent<SpriteRenderer> ().sprite);
		Assert.True (fallen.rigidBody.isKinematic);
		Assert.Equal (new Vector3 (2, -2.64f, 0), fallen.transform.localPosition);
		Assert.Equal (Quaternion.identity, fallen.transform.localRotation);

		Transform trunk = Scene.Player.GetComponentInChildren<TrunkComponent> ().transform;
		// At(270) is (0.3, 0, 0) in the trunk's space; on the mirrored player, 270 matches the
		// enemy's 90, a trunk front wound.
		Knife thrown = Scene.BuildKnife (trunk.TransformPoint (At (270)));
		EngineHost.Collide (thrown.gameObject, trunk.gameObject);
		EngineHost.Step ();
		// One frame later the knife is gone, the player has lost the trunk's 20, and one knife
		// half sits under the trunk.
		Assert.True (thrown == null);
		Assert.Equal (80, Scene.Player.BloodCount);
		Assert.Equal (1, Knives (trunk));
	}

	[Fact]
	public void Job18_BirdRound_FlapsDiesOnceAndLands ()
	{
		StartGame ();
		// Seeded so the random flight and tone picks repeat.
		UnityEngine.Random.InitState (3);
		Profile profile = DataCenter.Instance.CurrentProfile;
		Bird bird = Scene.BuildBird (new Vector3 (3, 2, 0));
		// One bird is left to shoot in this round.
		Scene.MainGameUI.birdCount = 1;
		bird.Fly ();
		List<string> tones = Tones (() => EngineHost.StepSeconds (0.5f));
		Assert.True (bird.GetComponent<Animator> ().enabled);
		Assert.False (bird.rgd2d.isKinematic);
		// After half a second of flying, the upward speed is above 7.
		Assert.True (bird.rgd2d.velocity.y > 7);
		Assert.Contains ("birdsing", tones);
		Assert.Contains (tones, tone => tone.StartsWith ("birdfly"));

		int coins = profile.coin;
		Bullet[] bullets = new Bullet[2];
		// Two bullets hit the same bird; both are destroyed, yet the count, the status and the pay
		// below change only once.
		for (int i = 0; i < bullets.Length; i++) {
			bullets [i] = UnityEngine.Object.Instantiate (DataCenter.Instance.playerBulletPrefab);
			EngineHost.Collide (bullets [i].gameObject, bird.gameObject);
			EngineHost.Step ();
			Assert.True (bullets [i] == null);
		}
		Assert.Equal (0, Scene.MainGameUI.birdCount);
		Assert.Equal (1, Scene.Player.BulletShootBottleCount);
		Assert.Equal ("1", Scene.MainGameUI.statusText.text);
		// Five coins for the one bird.
		Assert.Equal (coins + 5, profile.coin);
		Assert.Equal ("bird_died", bird.GetComponent<Animator> ().lastPlayedState);
		// Rotation is freed when the bird dies.
		Assert.False (bird.rgd2d.freezeRotation);
		Vector2 velocity = bird.rgd2d.velocity;
		EngineHost.StepSeconds (1);
		// After death, the velocity stays the same over a second of steps.
		Assert.Equal (velocity, bird.rgd2d.velocity);

		// Landing plays one of the two ground tones.
		tones = Tones (() => EngineHost.Collide (bird.gameObject, Ground ()));
		Assert.Contains (tones, tone => tone == "birdground1" || tone == "birdground2");
	}

	/// <summary>
	/// Each arc of each part, on the enemy and on the mirrored player: the recorded level, health and
	/// coins, the sprite, flipX (enemy front flipped, back not; the trunk and shoes always), the
	/// mirrored place and tilt, and a knife stuck only in the player's wound in a knife round.
	/// </summary>
	[Theory]
	[InlineData (0, LevelType.Duel)]
	[InlineData (1, LevelType.ShootTheKnife)]
	public void BodyWound_EachArc_EnemyAndMirroredPlayer_KnifeOnlyOnPlayerInKnifeRound (int character, LevelType levelType)
	{
		StartGame (levelType, character, character);
		// Hits pile up on the same two fighters row after row, so each check reads the last
		// recorded wound and the part's newest child sprite.
		foreach (var (part, blood, award, arcs) in BodyTable) {
			foreach (var (angle, level, sprite, back) in arcs) {
				string row = part.Name + " " + angle;
				SpriteRenderer enemy = HitPart (Scene.Enemy, part, angle, blood, award);
				// The player is hit at the mirrored angle and pays nothing. For example, the
				// enemy's trunk at 90 matches the player's trunk at 270, and both must give level
				// 7 and trunk_front2.
				SpriteRenderer player = HitPart (Scene.Player, part, 360 - angle, blood, 0);
				Assert.True (level == DataCenter.Instance.enemyWoundList.Last ().woundLevel, row);
				Assert.True (level == DataCenter.Instance.playerWoundList.Last ().woundLevel, row);
				Assert.Equal ("blood/" + sprite, enemy.sprite.name);
				// Both sides share the very same sprite object; mirroring comes only from flipX,
				// place and tilt.
				Assert.Same (enemy.sprite, player.sprite);
				// For example, a BigarmComponent back wound at 220 gives enemyFlip false, so the
				// enemy's sprite is unflipped and the player's flipped; trunk and shoes are always
				// flipped on the enemy and never on the player.
				bool enemyFlip = part == typeof(TrunkComponent) || part == typeof(ShoesComponent) || !back;
				Assert.True (enemyFlip == enemy.flipX && enemyFlip != player.flipX, row);
				Vector3 enemyPlace = enemy.transform.localPosition, playerPlace = player.transform.localPosition;
				// Places are mirrored in x, within 1e-4, and equal in y.
				Assert.True (Math.Abs (enemyPlace.x + playerPlace.x) < 1e-4 && enemyPlace.y == playerPlace.y, row);
				float tilts = enemy.transform.localRotation.eulerAngles.z + player.transform.localRotation.eulerAngles.z;
				// IEEERemainder brings the sum of the two tilts into -180..180, so tilts of 350
				// and 10, summing to 360, give 0 and pass.
				Assert.True (Math.Abs (Math.IEEERemainder (tilts, 360)) < 0.01, row);

				// Only the player's wound carries a child, the stuck knife half, and only in the
				// knife round; its flipX equals the arc's back flag.
				Assert.Equal (0, enemy.transform.childCount);
				Assert.True ((levelType == LevelType.ShootTheKnife ? 1 : 0) == player.transform.childCount, row);
				if (player.transform.childCount == 1) {
					SpriteRenderer knife = player.transform.GetChild (0).GetComponent<SpriteRenderer> ();
					Assert.Same (DataCenter.Instance.knifeHalfSprite, knife.sprite);
					Assert.True (back == knife.flipX, row);
				}
			}
		}
	}

	/// <summary>
	/// The head's state table, from a recorded state and a hit (angle, dead or alive) to the next
	/// state, with its tone, the yell of living states, the drawn sprites and the knife of a knife
	/// round (player only, living states). Enemy side band: 60..160; player side band: 200..300.
	/// </summary>
	[Theory]
	[InlineData (LevelType.Duel)]
	[InlineData (LevelType.ShootTheKnife)]
	public void HeadWound_StateTable_DeathAndSides (LevelType levelType)
	{
		// Rows are (side, recorded state, hit angle, killing hit, next state, tone), where a null
		// tone means no headhit tone at all. The sides mirror each other: the enemy's 0 at 90 and
		// the player's 0 at 270 both give 2, while the enemy's 0 at 270 and the player's 0 at 90
		// both give 3.
		var table = new (bool enemy, int from, float angle, bool dead, int to, string tone)[] {
			(true, 0, 90, false, 2, "headhit1"), (true, 0, 135, false, 1, "headhit1"), (true, 0, 270, false, 3, "headhit1"),
			(false, 0, 225, false, 1, "headhit1"), (false, 0, 270, false, 2, "headhit1"), (false, 0, 90, false, 3, "headhit1"),
			(true, 1, 90, false, 1, "headhit1"), (true, 1, 90, true, 4, "headhit1"), (true, 1, 270, false, 3, "headhit1"),
			(true, 2, 135, true, 4, "headhit2"), (false, 2, 90, false, 3, "headhit2"), (false, 1, 225, true, 4, "headhit1"),
			(false, 2, 270, false, 2, "headhit2"),
			(true, 3, 90, false, 3, "headhit2"), (true, 3, 90, true, 5, "headhit2"), (true, 3, 270, true, 7, "headhit2"),
			(false, 3, 270, true, 5, "headhit2"), (false, 3, 90, true, 7, "headhit2"),
			(true, 4, 90, false, 4, "headhit3"), (true, 4, 90, true, 6, "headhit3"), (false, 5, 90, true, 6, "headhit3"),
			(true, 7, 270, true, 6, "headhit3"), (true, 6, 90, true, 6, null),
		};
		// The overlay sprites each state shows: the first ("" = left as it was) and the second
		// ("" = left as it was, null = hidden).
		string[] firstOverlay = { "", "head1", "head2", "", "head4", "head4", "head6", "" };
		// Indexed by the next state. For example, state 5 keeps head4 on the first overlay and
		// shows head3 on the second, while states 4 and 6 hide the second.
		string[] secondOverlay = { "", "", "", "head3", null, "head3", null, "head5" };
		StartGame (levelType);
		foreach (var (enemy, from, angle, dead, to, tone) in table) {
			string row = (enemy ? "enemy " : "player ") + from + " " + angle + (dead ? " dead" : "");
			PlayerController fighter = enemy ? Scene.Enemy : Scene.Player;
			HeadComponent head = fighter.GetComponentInChildren<HeadComponent> ();
			List<Wound> wounds = enemy ? DataCenter.Instance.enemyHeadWoundList : DataCenter.Instance.playerHeadWoundList;
			// The list is reset for each row; state 0 is an empty list, and any other state is a
			// single wound of that level.
			wounds.Clear ();
			if (from > 0) {
				wounds.Add (new Wound { bodyType = BodyType.Head, woundLevel = from });
			}
			// Rows marked dead start at Utility.BloodHeadShoot; the others start at 1000, far
			// above one head hit.
			fighter.BloodCount = dead ? Utility.BloodHeadShoot : 1000;
			// Knives are counted before the shot because earlier rows may already have left knife
			// halves on the head.
			int knives = Knives (head.transform);
			List<string> tones = Tones (() => Shoot (head.transform, At (angle), enemy));

			Assert.True (to == wounds [0].woundLevel, row);
			Assert.True (tone == null ? !tones.Any (played => played.StartsWith ("headhit")) : tones.Contains (tone), row);
			// A yell plays exactly when the next state is below 4.
			Assert.True ((to < 4) == tones.Contains ("yell"), row);
			// States 3 to 7 replace the head's own sprite: 3 with head1, 4 with head2, 5 with
			// head5, 6 with head4 and 7 with head3.
			Sprite[] deadHeads = { head.head1, head.head2, head.head5, head.head4, head.head3 };
			Assert.True (to < 3 || head.GetComponent<SpriteRenderer> ().sprite == deadHeads [to - 3], row);
			AssertOverlay (Overlay (head, 1), firstOverlay [to], row);
			AssertOverlay (Overlay (head, 2), secondOverlay [to], row);
			// A knife half is added only on the player, only in the knife round, and only when the
			// head stays below state 4.
			bool knifeAdded = levelType == LevelType.ShootTheKnife && !enemy && to < 4;
			Assert.True (knives + (knifeAdded ? 1 : 0) == Knives (head.transform), row);
		}
	}

	[Fact]
	public void Falling_DeadIgnored_OnlyGroundStiffens_LeanPicksLimits ()
	{
		StartGame ();
		PlayerController player = Scene.Player;
		HipComponent hip = player.GetComponentInChildren<HipComponent> ();
		GameObject wall = new GameObject ("wall");
		wall.layer = LayerMask.NameToLayer ("wall");

		// With no health left, ground contact is ignored: no fall tone, no back arm and no freeze,
		// even after 0.25 s.
		player.BloodCount = 0;
		List<string> tones = Tones (() => EngineHost.Collide (Ground (), hip.gameObject));
		EngineHost.StepSeconds (0.25f);
		Assert.DoesNotContain ("bodyfall", tones);
		Assert.False (player.backArmController.gameObject.activeSelf);
		Assert.Equal (RigidbodyConstraints2D.None, hip.GetComponent<Rigidbody2D> ().constraints);

		player.BloodCount = 100;
		// A wall contact still plays the fall and shows the back arm, but leaves the hip free;
		// only ground stiffens it.
		tones = Tones (() => EngineHost.Collide (wall, hip.gameObject));
		EngineHost.StepSeconds (0.25f);
		Assert.Contains ("bodyfall", tones);
		Assert.True (player.backArmController.gameObject.activeSelf);
		Assert.Equal (RigidbodyConstraints2D.None, hip.GetComponent<Rigidbody2D> ().constraints);

		// Tilted to 300, the body leans the other way, and the limits come out as the positive
		// mirror of Job08's.
		player.bodyComponent.transform.localRotation = Quaternion.Euler (0, 0, 300);
		EngineHost.Collide (Ground (), hip.gameObject);
		EngineHost.StepSeconds (0.25f);
		AssertLimits (player.bodyJoint, 30, 40);
		AssertLimits (player.headJoint, 25, 30);
	}

	/// <summary>
	/// A bullet at angle on the part of the fighter (the enemy's bullet for the player); checks the
	/// health lost and the coins paid, and returns the wound drawn.
	/// </summary>
	SpriteRenderer HitPart (PlayerController fighter, Type partType, float angle, float blood, int award)
	{
		// Matches the exact runtime type, so a subclass of partType is not picked; the first match
		// wins.
		Transform part = fighter.GetComponentsInChildren<BodyComponent> ().First (component => component.GetType () == partType).transform;
		float health = fighter.BloodCount;
		int coins = DataCenter.Instance.CurrentProfile.coin;
		// The third argument is true when the enemy is hit; the player, as the summary says, takes
		// the enemy's bullet.
		Shoot (part, At (angle), fighter == Scene.Enemy);
		Assert.Equal (health - blood, fighter.BloodCount);
		Assert.Equal (coins + award, DataCenter.Instance.CurrentProfile.coin);
		// The newest child of the part is taken as the wound just drawn.
		return LastChild (part);
	}

	/// <summary>
	/// A point around the part's centre at the given hit angle (0 = local up, 90 = local left).
	/// </summary>
	static Vector3 At (float angle)
	{
		// The point lies 0.3 from the centre: angle 0 gives (0, 0.3), 90 gives (-0.3, 0) and 270
		// gives (0.3, 0), turning counterclockwise as the angle grows.
		double radians = angle * Math.PI / 180;
		return new Vector3 ((float)-Math.Sin (radians), (float)Math.Cos (radians), 0) * 0.3f;
	}

	/// <summary>
	/// The tone names (or numbers) played in the batch after the action (six frames).
	/// </summary>
	static List<string> Tones (Action action)
	{
		// Only paths played after this count are returned, so sounds from earlier steps are left
		// out.
		int before = AndroidNativeAudio.PlayedPaths.Count;
		action ();
		EngineHost.Step (6);
		// Folder and extension are stripped, so sound/tone/yell.mp3 becomes yell.
		return AndroidNativeAudio.PlayedPaths.Skip (before).Select (Path.GetFileNameWithoutExtension).ToList ();
	}

	static GameObject Ground ()
	{
		// A new bare object on the ground layer at every call; the layer is all that marks it as
		// ground.
		GameObject ground = new GameObject ("ground");
		ground.layer = LayerMask.NameToLayer ("ground");
		return ground;
	}

	static SpriteRenderer LastChild (Transform part)
	{
		// Assumes the part has a child and that its last one carries a SpriteRenderer.
		return part.GetChild (part.childCount - 1).GetComponent<SpriteRenderer> ();
	}

	/// <summary>
	/// The head's two blood overlays (made in its Start, after the hat): 1 and 2.
	/// </summary>
	static SpriteRenderer Overlay (HeadComponent head, int index)
	{
		return head.transform.GetChild (index).GetComponent<SpriteRenderer> ();
	}

	static void AssertOverlay (SpriteRenderer overlay, string sprite, string row)
	{
		// An empty name checks nothing; null requires the overlay to be hidden; any other name
		// requires it shown with blood/ and that name.
		if (sprite != "") {
			Assert.True ((sprite != null) == overlay.gameObject.activeSelf, row);
			Assert.True (sprite == null || overlay.sprite.name == "blood/" + sprite, row);
		}
	}

	static void AssertLimits (HingeJoint2D joint, float min, float max)
	{
		// Exact float equality, so the limits must be set to exactly these values.
		Assert.Equal (min, joint.limits.min);
		Assert.Equal (max, joint.limits.max);
	}

	/// <summary>
	/// Knife-half sprites under the transform, hidden ones included.
	/// </summary>
	static int Knives (Transform transform)
	{
		SpriteRenderer renderer = transform.GetComponent<SpriteRenderer> ();
		// Counts a knife half on this transform and, by recursion, on every descendant; iterating
		// a Transform visits inactive children too, which is how hidden ones are counted.
		int count = renderer != null && renderer.sprite == DataCenter.Instance.knifeHalfSprite ? 1 : 0;
		foreach (Transform child in transform) {
			count += Knives (child);
		}
		return count;
	}

	int Pooled (string effect)
	{
		// Counts direct children only; effects in play are parented elsewhere (see Job09), so a
		// taken effect lowers the count.
		return Scene.EffectManager.transform.Cast<Transform> ().Count (child => child.name.StartsWith (effect));
	}

	/// <summary>
	/// The engine stand-in's scene objects in creation order (it has no public finder).
	/// </summary>
	static List<GameObject> SceneObjects ()
	{
		// Reads EngineHost's private static sceneObjects list by reflection; if that field were
		// absent, GetField would return null and this line would throw.
		return (List<GameObject>)typeof(EngineHost).GetField ("sceneObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue (null);
	}
}
