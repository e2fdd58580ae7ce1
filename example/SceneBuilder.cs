// Stands in for the Unity editor's scene and prefab assets: builds what the main game scene and the
// prefabs hold, with the game's own components and the values an inspector would give them.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds every object in code: each root is made inactive by Make, its components are added and
/// their fields filled, and only then is it activated, so each component's Awake sees the filled
/// fields. The public fields keep what was built for callers; for example, Program reads Enemy and
/// DataCenter from them.
/// </summary>
public class SceneBuilder
{
	/// <summary>
	/// Sets how many fighter prefabs and chooser portraits are made; playerName and
	/// playerUnlockLevel below also have four entries, one per character index.
	/// </summary>
	public const int CharacterCount = 4;

	/// <summary>
	/// These stay null until BuildMainScene sets them; Player and Enemy stay null until
	/// BuildFighters sets them.
	/// </summary>
	public DataCenter DataCenter;
	public AudioManager AudioManager;
	public AdsManager AdsManager;
	public EffectManager EffectManager;
	public ShadowScript ShadowScript;
	public BackgroundManager BackgroundManager;
	public CameraManager CameraManager;
	public Camera MainCamera;
	public GameObject UiRoot;
	public MainGameUIManager MainGameUI;
	public PlayerController Player;
	public PlayerController Enemy;

	/// <summary>
	/// The main game scene, the fighter and dialog prefabs; the fighters come with BuildFighters.
	/// </summary>
	public void BuildMainScene (LevelType levelType = LevelType.Duel)
	{
		// The load completes at the end of a frame (it would destroy what is built before that).
		SceneManager.LoadScene (Utility.MainGameSceneName);
		EngineHost.Step ();
		// These fighters and dialogs are built before DataCenter exists, but their roots stay
		// inactive. PlayerController.Awake, which writes to DataCenter.Instance, has not run for
		// them yet.
		RegisterFighterPrefabs ();
		RegisterDialogPrefabs ();

		// DataCenter stays inactive until every field below is set, so its Awake, run by the
		// SetActive call further down, sees them all.
		GameObject dataObject = Make ("DataCenter", null, Vector3.zero);
		DataCenter = dataObject.AddComponent<DataCenter> ();
		// The two bullet prefabs differ only in name and layer. Both are registered under
		// "prefab/bullet/" and kept in DataCenter, where Program.Shoot instantiates the player's
		// one.
		DataCenter.playerBulletPrefab = BuildBulletPrefab ("player_bullet", "bullet_player");
		DataCenter.enemyBulletPrefab = BuildBulletPrefab ("enemy_bullet", "bullet_enemy");
		DataCenter.bulletShellPrefab = BuildBulletShellPrefab ();
		// Resources.Load gives null for any path with no sprite, so a missing asset leaves its
		// DataCenter field null rather than failing here.
		DataCenter.bloodHead1 = Art ("blood/head1");
		DataCenter.bloodHead2 = Art ("blood/head2");
		DataCenter.bloodHead3 = Art ("blood/head3");
		DataCenter.bloodHead4 = Art ("blood/head4");
		DataCenter.bloodHead5 = Art ("blood/head5");
		DataCenter.bloodHead6 = Art ("blood/head6");
		DataCenter.bloodTrunkFront1 = Art ("blood/trunk_front1");
		DataCenter.bloodTrunkFront2 = Art ("blood/trunk_front2");
		DataCenter.bloodTrunkFront3 = Art ("blood/trunk_front3");
		DataCenter.bloodTrunkBack1 = Art ("blood/trunk_back1");
		DataCenter.bloodTrunkBack2 = Art ("blood/trunk_back2");
		DataCenter.bloodTrunkBack3 = Art ("blood/trunk_back3");
		DataCenter.bloodLimb1 = Art ("blood/limb1");
		DataCenter.bloodLimb2 = Art ("blood/limb2");
		DataCenter.bloodShoes = Art ("blood/shoes");
		DataCenter.bloodGround1 = Art ("blood/ground1");
		DataCenter.bloodGround2 = Art ("blood/ground2");
		DataCenter.bloodGround3 = Art ("blood/ground3");
		DataCenter.knifeHalfSprite = Art ("knife/knife_half");
		DataCenter.playerName = new string[] { "Billy", "Rose", "Jack", "Lily" };
		DataCenter.playerUnlockLevel = new int[] { 0, 3, 6, 10 };
		// XP needed per level is 10 times the level plus one: level 0 needs 10, level 2 needs 30.
		// PlayerController.AddCoinAndXp reads entry userLevel only while userLevel is below
		// MAX_USER_LEVEL - 1. For example, at level 2 with 25 XP, gaining 10 gives 35, which is at
		// least 30, so XP becomes 5 and the level becomes 3.
		DataCenter.userLevelValue = new int[Utility.MAX_USER_LEVEL];
		for (int i = 0; i < DataCenter.userLevelValue.Length; i++) {
			DataCenter.userLevelValue [i] = 10 * (i + 1);
		}
		DataCenter.bonusLevelDetails = new string[] { "Shoot the bottles on the tree", "Shoot the knives" };
		DataCenter.iabKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		dataObject.SetActive (true);

		GameObject audioObject = Make ("AudioManager", null, Vector3.zero);
		AudioManager = audioObject.AddComponent<AudioManager> ();
		audioObject.SetActive (true);

		GameObject adsObject = Make ("AdsManager", null, Vector3.zero);
		AdsManager = adsObject.AddComponent<AdsManager> ();
		adsObject.SetActive (true);

		GameObject effectObject = Make ("EffectManager", null, Vector3.zero);
		EffectManager = effectObject.AddComponent<EffectManager> ();
		// One inactive root object is made per EffectManager.EffectType name. Index i of both
		// arrays belongs to the i-th name from Enum.GetNames, which lists names in order of their
		// values. Each object is registered as "prefab/effect/<name>", and every duration is 1.
		string[] effectNames = Enum.GetNames (typeof(EffectManager.EffectType));
		EffectManager.effectPrefabArray = new ParticleWrapper[effectNames.Length];
		EffectManager.effectDurationArray = new float[effectNames.Length];
		for (int i = 0; i < effectNames.Length; i++) {
			GameObject effect = Make (effectNames [i], null, Vector3.zero);
			effect.AddComponent<ParticleSystem> ();
			EffectManager.effectPrefabArray [i] = effect.AddComponent<ParticleWrapper> ();
			EffectManager.effectDurationArray [i] = 1;
			EngineHost.RegisterPrefab ("prefab/effect/" + effectNames [i], effect);
		}
		effectObject.SetActive (true);

		// The shadow camera is disabled, so it does not render by itself. Its "map" child, which
		// holds a RawImage, starts hidden.
		GameObject shadowObject = Make ("ShadowCamera", null, new Vector3 (0, 0, -10));
		ShadowScript = shadowObject.AddComponent<ShadowScript> ();
		ShadowScript.ShadowCamera = shadowObject.AddComponent<Camera> ();
		ShadowScript.ShadowCamera.enabled = false;
		ShadowScript.map = Make ("map", shadowObject.transform, Vector3.zero);
		ShadowScript.map.AddComponent<RawImage> ();
		ShadowScript.map.SetActive (false);
		shadowObject.SetActive (true);

		// There are three layers of two tiles each, at depths 30, 20 and 10. The nearer the layer,
		// the faster it scrolls left: -0.005, -0.01 and -0.02 per step. Each half-width matches
		// the 10.24 tile spacing given to Tiles.
		GameObject backgroundObject = Make ("Background", null, Vector3.zero);
		BackgroundManager = backgroundObject.AddComponent<BackgroundManager> ();
		BackgroundManager.shadowRotationX = 85;
		BackgroundManager.shadowPosition = new Vector3 (0, -9.5f, 0);
		BackgroundManager.layerArray1 = Tiles (backgroundObject.transform, "far", 10.24f, 30);
		BackgroundManager.speed1 = new Vector3 (-0.005f, 0, 0);
		BackgroundManager.layerHalfWidth1 = 10.24f;
		BackgroundManager.layerArray2 = Tiles (backgroundObject.transform, "middle", 10.24f, 20);
		BackgroundManager.speed2 = new Vector3 (-0.01f, 0, 0);
		BackgroundManager.layerHalfWidth2 = 10.24f;
		BackgroundManager.layerArray3 = Tiles (backgroundObject.transform, "near", 10.24f, 10);
		BackgroundManager.speed3 = new Vector3 (-0.02f, 0, 0);
		BackgroundManager.layerHalfWidth3 = 10.24f;
		BackgroundManager.footStep = ToneType.footstep;
		backgroundObject.SetActive (true);

		// QuitGameConfirmUIManager.Create finds the dialog parent by the tag "ui_root", so this
		// tag must stay on the canvas.
		UiRoot = Make ("Canvas", null, Vector3.zero);
		UiRoot.AddComponent<RectTransform> ();
		UiRoot.tag = "ui_root";
		GameObject mainUiObject = Make ("main_game_ui", UiRoot.transform, Vector3.zero);
		// LevelType is set before UiRoot is activated, so it is already in place when the manager
		// awakes and becomes MainGameUIManager.Instance.
		MainGameUI = mainUiObject.AddComponent<MainGameUIManager> ();
		MainGameUI.statusText = Make ("status", mainUiObject.transform, new Vector3 (0, 300, 0)).AddComponent<Text> ();
		MainGameUI.LevelType = levelType;
		UiRoot.SetActive (true);

		// Unity's Camera.main looks up the "MainCamera" tag. The CameraManager sits on the same
		// object as the Camera it goes with.
		GameObject cameraObject = Make ("MainCamera", null, new Vector3 (0, 0, -10));
		cameraObject.tag = "MainCamera";
		MainCamera = cameraObject.AddComponent<Camera> ();
		CameraManager = cameraObject.AddComponent<CameraManager> ();
		cameraObject.SetActive (true);
	}

	/// <summary>
	/// The player (left) and the enemy (right) of the duel; DataCenter must be awake.
	/// </summary>
	public void BuildFighters (int playerCharacter, int enemyCharacter)
	{
		// Activating a fighter runs PlayerController.Awake, which stores it in DataCenter.Instance
		// as playerController or enemyController. The two fighters face each other 12 units apart,
		// at x -6 and x 6, on the same ground height.
		Player = BuildFighter (PlayerType.Player, playerCharacter);
		Player.transform.position = new Vector3 (-6, -0.6f, 0);
		Player.gameObject.SetActive (true);
		// The enemy is built with its sprites flipped on x, so it faces the player.
		Enemy = BuildFighter (PlayerType.Enemy, enemyCharacter);
		Enemy.transform.position = new Vector3 (6, -0.6f, 0);
		Enemy.gameObject.SetActive (true);
	}

	/// <summary>
	/// "prefab/player/player0", "player1", ...: the characters, Man and Woman in turn.
	/// </summary>
	public void RegisterFighterPrefabs ()
	{
		// Every prefab is built as PlayerType.Player and left inactive. Only BuildFighters builds
		// enemies.
		for (int i = 0; i < CharacterCount; i++) {
			EngineHost.RegisterPrefab ("prefab/player/player" + i, BuildFighter (PlayerType.Player, i).gameObject);
		}
	}

	/// <summary>
	/// A fighter hierarchy, inactive, its parts on the body layer of its side (the hip on "hip").
	/// </summary>
	public PlayerController BuildFighter (PlayerType playerType, int character)
	{
		bool enemy = playerType == PlayerType.Enemy;
		string art = "player/player" + character + "/";
		GameObject root = Make ("player" + character, null, Vector3.zero);
		PlayerController controller = root.AddComponent<PlayerController> ();
		controller.playerType = playerType;
		// Characters 0 and 2 get the Man skeleton; characters 1 and 3 get Woman.
		controller.skeletonType = character % 2 == 0 ? SkeletonType.Man : SkeletonType.Woman;

		// Parts are made from back to front, and their sorting orders rise the same way. The back
		// arm is drawn at 3 and 6, the back leg at 9 to 15, then hip 18, trunk 21, armor 23, head
		// 27 and hat 30. The front leg is at 33 to 39, and the front arm and gun at 45 to 51.
		ArmController backArm = BuildArm (root.transform, "back_arm", false, art, 0, enemy);
		BuildLeg (root.transform, "back_leg", false, art, enemy);
		HipComponent hip = Part<HipComponent> (root.transform, "hip", new Vector3 (0, -0.3f, 0), BodyType.Hip, art + "hip", 18, enemy);
		TrunkComponent trunk = Part<TrunkComponent> (root.transform, "trunk", new Vector3 (0, 0.35f, 0), BodyType.Trunk, art + "trunk", 21, enemy);
		trunk.bodyArmorSpriteRenderer = Renderer (trunk.transform, "body_armor", art + "body_armor", 23, enemy);
		HeadComponent head = Part<HeadComponent> (root.transform, "head", new Vector3 (0, 1.2f, 0), BodyType.Head, art + "head", 27, enemy);
		head.head1 = Art (art + "head1");
		head.head2 = Art (art + "head2");
		head.head3 = Art (art + "head3");
		head.head4 = Art (art + "head4");
		head.head5 = Art (art + "head5");
		HatComponent hat = Part<HatComponent> (head.transform, "hat", new Vector3 (0, 0.35f, 0), BodyType.Head, art + "hat", 30, enemy);
		hat.hatId = character; // character i wears hat i and gun i of the shop
		BuildLeg (root.transform, "front_leg", true, art, enemy);
		BuildArm (root.transform, "front_arm", true, art, character, enemy);

		// Program aims its first shot at bodyComponent, which is the trunk. The trunk joint limits
		// swing to ±30 degrees and the head joint to ±40.
		controller.bodyComponent = trunk;
		controller.backArmController = backArm;
		controller.bodyJoint = Joint (trunk.gameObject, 30);
		controller.headJoint = Joint (head.gameObject, 40);
		// While the back arm is inactive, its parts do not awake. GetComponentsInChildren also
		// skips them by default, so GetMaxBodyPosition ignores them until ArmController.SetActive
		// turns the arm on.
		backArm.gameObject.SetActive (false);

		Utility.SetLayerId (root.transform, LayerMask.NameToLayer (enemy ? "body_enemy" : "body_player"));
		// This is set after SetLayerId, so the hip keeps its own layer instead of the body layer.
		hip.gameObject.layer = LayerMask.NameToLayer ("hip");
		return controller;
	}

	/// <summary>
	/// The dialogs: "prefab/ui/chose_gunfighter_ui", "prefab/ui/bonus_start_ui",
	/// "prefab/ui/quit_game_confirm_ui" (and the chooser's "prefab/ui/head_portal").
	/// </summary>
	public void RegisterDialogPrefabs ()
	{
		// This portal prefab, a button with a "pic" image child, becomes the chooser's
		// headPortalPrefab. Its root stays inactive like the other dialog roots.
		GameObject portal = Make ("head_portal", null, Vector3.zero);
		portal.AddComponent<Button> ();
		Make ("pic", portal.transform, Vector3.zero).AddComponent<Image> ();
		EngineHost.RegisterPrefab ("prefab/ui/head_portal", portal);

		GameObject chooser = Make ("chose_gunfighter_ui", null, Vector3.zero);
		chooser.AddComponent<RectTransform> ();
		ChoseGunfighterManager chooserManager = chooser.AddComponent<ChoseGunfighterManager> ();
		// Portrait i is loaded from "ui/head_portal/player" plus i, one for each character index.
		chooserManager.charactorPic = new Sprite[CharacterCount];
		for (int i = 0; i < CharacterCount; i++) {
			chooserManager.charactorPic [i] = Art ("ui/head_portal/player" + i);
		}
		chooserManager.headPortalPrefab = portal;
		// The layout puts the list below the center and the character root above it. The selection
		// frame starts hidden, with ok to the right and back to the left. The field names are
		// spelled as the manager declares them.
		chooserManager.listTransform = Make ("list", chooser.transform, new Vector3 (0, -250, 0)).transform;
		chooserManager.chractorRoot = Make ("charactor_root", chooser.transform, new Vector3 (0, 50, 0)).transform;
		chooserManager.selectFrameTransform = Make ("select_frame", chooser.transform, Vector3.zero).transform;
		chooserManager.selectFrameTransform.gameObject.AddComponent<Image> ();
		chooserManager.selectFrameTransform.gameObject.SetActive (false);
		chooserManager.okButton = Make ("ok", chooser.transform, new Vector3 (200, -400, 0)).AddComponent<Button> ();
		chooserManager.backButton = Make ("back", chooser.transform, new Vector3 (-200, -400, 0)).AddComponent<Button> ();
		EngineHost.RegisterPrefab ("prefab/ui/chose_gunfighter_ui", chooser);

		GameObject bonus = Make ("bonus_start_ui", null, Vector3.zero);
		BonusLevelStartUIManager bonusManager = bonus.AddComponent<BonusLevelStartUIManager> ();
		bonusManager.bonusLevelNumberText = Make ("number", bonus.transform, new Vector3 (0, 100, 0)).AddComponent<Text> ();
		bonusManager.bonusLevelDetailText = Make ("detail", bonus.transform, Vector3.zero).AddComponent<Text> ();
		bonusManager.startButton = Make ("start", bonus.transform, new Vector3 (0, -150, 0)).AddComponent<Button> ();
		EngineHost.RegisterPrefab ("prefab/ui/bonus_start_ui", bonus);

		// QuitGameConfirmUIManager.Create loads this object by the registered path and wires
		// okButton and cancelButton in Init. Those two fields must therefore be set here.
		GameObject quit = Make ("quit_game_confirm_ui", null, Vector3.zero);
		QuitGameConfirmUIManager quitManager = quit.AddComponent<QuitGameConfirmUIManager> ();
		quitManager.okButton = Make ("ok", quit.transform, new Vector3 (150, -100, 0)).AddComponent<Button> ();
		quitManager.cancelButton = Make ("cancel", quit.transform, new Vector3 (-150, -100, 0)).AddComponent<Button> ();
		EngineHost.RegisterPrefab ("prefab/ui/quit_game_confirm_ui", quit);
	}

	/// <summary>
	/// A knife of the knife round, flying at the player (active).
	/// </summary>
	public Knife BuildKnife (Vector3 position)
	{
		// The knife is on the "bullet_enemy" layer. It starts with the knife1 sprite and keeps
		// knife2 on the Knife component.
		GameObject go = Make ("knife", null, position);
		go.layer = LayerMask.NameToLayer ("bullet_enemy");
		go.AddComponent<SpriteRenderer> ().sprite = Art ("knife/knife1");
		Knife knife = go.AddComponent<Knife> ();
		knife.knife2 = Art ("knife/knife2");
		knife.rigidBody = go.AddComponent<Rigidbody2D> ();
		go.SetActive (true);
		return knife;
	}

	/// <summary>
	/// A bird of the bird round (active): kinematic and its Animator off until it flies.
	/// </summary>
	public Bird BuildBird (Vector3 position)
	{
		GameObject go = Make ("bird", null, position);
		go.AddComponent<SpriteRenderer> ().sprite = Art ("bird/bird");
		go.AddComponent<Animator> ().enabled = false;
		Bird bird = go.AddComponent<Bird> ();
		bird.rgd2d = go.AddComponent<Rigidbody2D> ();
		// Kinematic with rotation frozen, so the bird neither falls nor spins before it flies.
		bird.rgd2d.isKinematic = true;
		bird.rgd2d.freezeRotation = true;
		go.SetActive (true);
		return bird;
	}

	/// <summary>
	/// A blood spray whose particles leave splashes where they land (active).
	/// </summary>
	public BloodParticleManager BuildBloodParticle (bool isHead, Vector3 position)
	{
		GameObject go = Make (isHead ? "blood_head" : "blood_body", null, position);
		go.AddComponent<ParticleSystem> ();
		BloodParticleManager blood = go.AddComponent<BloodParticleManager> ();
		// isHead is set before activation, so it is already in place when the component awakes.
		blood.isHead = isHead;
		go.SetActive (true);
		return blood;
	}

	static ArmController BuildArm (Transform root, string name, bool front, string art, int gunId, bool enemy)
	{
		// Front parts start from 42 so they draw over the whole body and the front leg, whose
		// orders start at 33. Back parts start from 0, behind everything.
		int order = front ? 42 : 0;
		ArmController arm = Make (name, root, new Vector3 (0.05f, 0.7f, 0)).AddComponent<ArmController> ();
		Part<BigarmComponent> (arm.transform, "bigarm", new Vector3 (0, -0.25f, 0), front ? BodyType.FrontBigarm : BodyType.BackBigarm, art + "bigarm", order + 3, enemy);
		ForearmComponent forearm = Part<ForearmComponent> (arm.transform, "forearm", new Vector3 (0, -0.7f, 0), front ? BodyType.FrontForearm : BodyType.BackForearm, art + "forearm", order + 6, enemy);
		if (front) {
			// Only the front arm gets a gun. It hangs below the forearm and takes the FrontForearm
			// body type.
			GunComponent gun = Part<GunComponent> (forearm.transform, "gun", new Vector3 (0, -0.35f, 0), BodyType.FrontForearm, art + "gun", order + 9, enemy);
			gun.gunId = gunId;
		}
		return arm;
	}

	static void BuildLeg (Transform root, string name, bool front, string art, bool enemy)
	{
		// Within a leg, the thigh (order+6) draws over the boot top (order+4), the shank (order+3)
		// and the shoes (order). For the back leg these are 15, 13, 12 and 9.
		int order = front ? 33 : 9;
		Transform leg = Make (name, root, new Vector3 (front ? 0.1f : -0.1f, -0.5f, 0)).transform;
		Part<ThighComponent> (leg, "thigh", new Vector3 (0, -0.35f, 0), front ? BodyType.FrontThigh : BodyType.BackThigh, art + "thigh", order + 6, enemy);
		ShankComponent shank = Part<ShankComponent> (leg, "shank", new Vector3 (0, -1.0f, 0), front ? BodyType.FrontShank : BodyType.BackShank, art + "shank", order + 3, enemy);
		shank.bootUpSpriteRender = Renderer (shank.transform, "boot_up", art + "boot_up", order + 4, enemy);
		Part<ShoesComponent> (leg, "shoes", new Vector3 (0.08f, -1.5f, 0), front ? BodyType.FrontShoes : BodyType.BackShoes, art + "shoes", order, enemy);
	}

	/// <summary>
	/// The renderer and Rigidbody2D are added before T, so BodyComponent.Awake finds both when the
	/// part is later activated. flipX carries the enemy flag.
	/// </summary>
	static T Part<T> (Transform parent, string name, Vector3 localPosition, BodyType bodyType, string sprite, int sortingOrder, bool flipX) where T : BodyComponent
	{
		GameObject go = Make (name, parent, localPosition);
		AddRenderer (go, sprite, sortingOrder, flipX);
		go.AddComponent<Rigidbody2D> ();
		T part = go.AddComponent<T> ();
		part.bodyType = bodyType;
		return part;
	}

	static SpriteRenderer Renderer (Transform parent, string name, string sprite, int sortingOrder, bool flipX)
	{
		return AddRenderer (Make (name, parent, Vector3.zero), sprite, sortingOrder, flipX);
	}

	static SpriteRenderer AddRenderer (GameObject go, string sprite, int sortingOrder, bool flipX)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer> ();
		renderer.sprite = Art (sprite);
		renderer.sortingOrder = sortingOrder;
		renderer.flipX = flipX;
		return renderer;
	}

	static HingeJoint2D Joint (GameObject go, float limit)
	{
		HingeJoint2D joint = go.AddComponent<HingeJoint2D> ();
		// JointAngleLimits2D is a struct, so it is filled as a whole and then assigned. The limits
		// are symmetric: a limit of 30 gives -30 to 30 degrees.
		JointAngleLimits2D limits = new JointAngleLimits2D ();
		limits.min = -limit;
		limits.max = limit;
		joint.limits = limits;
		return joint;
	}

	static Bullet BuildBulletPrefab (string name, string layer)
	{
		GameObject go = Make (name, null, Vector3.zero);
		go.layer = LayerMask.NameToLayer (layer);
		go.AddComponent<SpriteRenderer> ().sprite = Art ("bullet/bullet");
		Bullet bullet = go.AddComponent<Bullet> ();
		bullet.rigidBody = go.AddComponent<Rigidbody2D> ();
		EngineHost.RegisterPrefab ("prefab/bullet/" + name, go);
		return bullet;
	}

	static BulletShell BuildBulletShellPrefab ()
	{
		// The shell gets a Rigidbody2D, but BulletShell keeps no reference to it.
		GameObject go = Make ("bullet_shell", null, Vector3.zero);
		go.AddComponent<SpriteRenderer> ().sprite = Art ("bullet/bullet_shell");
		go.AddComponent<Rigidbody2D> ();
		BulletShell shell = go.AddComponent<BulletShell> ();
		EngineHost.RegisterPrefab ("prefab/bullet/bullet_shell", go);
		return shell;
	}

	static Transform[] Tiles (Transform parent, string name, float halfWidth, float z)
	{
		Transform[] tiles = new Transform[2];
		for (int i = 0; i < tiles.Length; i++) {
			// Both tiles use the same sprite and are placed one half-width apart. For "far", far0
			// sits at (0, 0, 30) and far1 at (10.24, 0, 30).
			tiles [i] = Make (name + i, parent, new Vector3 (halfWidth * i, 0, z)).transform;
			tiles [i].gameObject.AddComponent<SpriteRenderer> ().sprite = Art ("background/" + name);
		}
		return tiles;
	}

	/// <summary>
	/// A root object is made inactive (its components wake when it is activated); a child stays
	/// active itself under its inactive root.
	/// </summary>
	static GameObject Make (string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject (name);
		if (parent == null) {
			go.SetActive (false);
		} else {
			// SetParent with false keeps local values. The localPosition set next is therefore
			// relative to the parent; for a root it is the world position.
			go.transform.SetParent (parent, false);
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	static Sprite Art (string path)
	{
		// Resources.Load returns null when no sprite exists at the path, and a renderer given null
		// shows nothing.
		return Resources.Load<Sprite> (path);
	}
}
