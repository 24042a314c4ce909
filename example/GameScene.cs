using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "Game" level (the one the menu's mode buttons load). The world, seen by the main camera from z -100
/// (orthographic, 50 units half height): the road (a trapezoid 64 wide at the bottom, 40 at the top, 100 high,
/// with its "RoadModel" collider), the player car at y -35, the spawners with their pooled children (traffic,
/// roadside trees and buildings, bridges, ammo powerups, milestone signs), a "LaneChange" trigger, the top border
/// that stops bullets, and the managers (the plugin manager too, which reports the scores). The GUI camera at
/// (1000, 0, 0) shows the HUD and the buttons (see SceneKit: 72 pixels a unit, its centre at pixel (640, 360)):
/// steer left at pixel (136, 612), steer right at (1144, 612), fire at (964, 612), pause at (1180, 50), the
/// first-run help panel at the centre. The pause menu: scores (640, 288), restart (446, 432), menu (640, 432).
/// At game over: play again (532, 540), menu (748, 540). The play menu's modes: Normal (370, 360), Fun (550, 360),
/// Kids (730, 360), Baby (910, 360).
/// Objects are built inactive and woken in order at the end, so every Awake finds its parts.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The level BackButtonInGame loads.
	/// </summary>
	public const string MenuLevel = "Menu";

	/// <summary>
	/// Layers: those the scripts look up by name, and the bullets' own.
	/// </summary>
	public const int PlayerLayer = 9, AICarLayer = 10, ObstaclesLayer = 11, PowerupLayer = 12, BorderLayer = 13, BulletLayer = 14;

	private static readonly List<GameObject> roots = new List<GameObject>();

	public static void Build()
	{
		roots.Clear();
		LayerMask.SetLayerName(PlayerLayer, "Player");
		LayerMask.SetLayerName(AICarLayer, "AICar");
		LayerMask.SetLayerName(ObstaclesLayer, "Obstacles");
		LayerMask.SetLayerName(PowerupLayer, "Powerup");
		LayerMask.SetLayerName(BorderLayer, "BorderTriggers");
		// The project's collision matrix: bullets leave the player's car without touching it.
		Physics.IgnoreLayerCollision(PlayerLayer, BulletLayer, true);

		Camera main = Root("MainCamera", new Vector3(0f, 0f, -100f), 0).AddComponent<Camera>();
		main.tag = "MainCamera";
		main.orthographic = true;
		main.orthographicSize = 50f;
		main.cullingMask = ~(1 << SceneKit.GuiLayer);
		Camera gui = SceneKit.GuiCamera(new Vector3(1000f, 0f, 0f));
		SceneKit.Managers(gui);

		// The plugin manager that reports scores (the one a menu started stays; this one then goes).
		Root("PluginManager", Vector3.zero, 0).AddComponent<PluginManager>();
		// The play menu's mode buttons ask it whether their mode is bought.
		Root("ShopManager", Vector3.zero, 0).AddComponent<ShopManager>();
		Root("LevelManager", Vector3.zero, 0).AddComponent<LevelManager>();
		BuildSettings();
		Root("Counter", Vector3.zero, 0).AddComponent<Counter>();
		Root("MovingObjectManager", Vector3.zero, 0).AddComponent<MovingObjectManager>();
		BuildRoad();
		BuildUserCar();
		BuildTraffic();
		BuildRoadside();
		BuildFixedObstacles();
		BuildPowerups();
		BuildSigns();
		BuildPlane();
		AddAudio(Root("AudioManager", Vector3.zero, 0));

		Transform hud = Root("HUD", gui.transform.position + Vector3.forward * 10f, SceneKit.GuiLayer).transform;
		GameLockedHoldButton left = HeldButton("LeftButton", hud, new Vector2(-7f, -3.5f));
		GameLockedHoldButton right = HeldButton("RightButton", hud, new Vector2(7f, -3.5f));
		GameLockedHoldButton fire = HeldButton("FireButton", hud, new Vector2(4.5f, -3.5f));
		PlayerInput input = Root("PlayerInput", Vector3.zero, 0).AddComponent<PlayerInput>();
		input.leftButton = left;
		input.rightButton = right;
		BuildWeapon(fire);
		BuildHud(hud);
		BuildHelp(hud);
		GameObject pauseMenu = BuildPause(gui, hud);
		GameObject playMenu = BuildPlayMenu(gui);
		GameObject gameOverMenu = BuildGameOver(gui);

		Root("SettingsLoader", Vector3.zero, 0).AddComponent<SettingsLoader>();

		// Wakes the objects in the order built: the managers before their listeners, SettingsLoader last.
		foreach (GameObject root in roots)
		{
			root.active = true;
		}
		SceneKit.Menu(pauseMenu, new Vector2(8f, 5f), Menu.OffscreenPlacement.Top, false, 5f);
		SceneKit.Menu(playMenu, new Vector2(10f * Screen.width / Screen.height, 10f), Menu.OffscreenPlacement.Right, false, 5f);
		SceneKit.Menu(gameOverMenu, new Vector2(6f, 6.5f), Menu.OffscreenPlacement.Bottom, false, 5f);
	}

	/// <summary>
	/// Per-mode settings: Normal has 10 bullets, Fun infinite ones, Kids 20 bullets and respawns, Baby is
	/// immortal with infinite bullets.
	/// </summary>
	private static void BuildSettings()
	{
		LevelSettingsManager settings = Root("LevelSettingsManager", Vector3.zero, 0).AddComponent<LevelSettingsManager>();
		settings.modes = new LevelSettingsManager.ModeSettings[]
		{
			Mode(PrefNames.leaderboardID_Normal, false, 10, false, false, 80f),
			Mode(PrefNames.leaderboardID_Fun, true, 0, false, false, 100f),
			Mode(PrefNames.leaderboardID_Kids, false, 20, false, true, 70f),
			Mode(PrefNames.leaderboardID_Baby, true, 0, true, false, 60f),
		};
	}

	private static LevelSettingsManager.ModeSettings Mode(PrefNames leaderboard, bool infinite, int bullets, bool immortal, bool respawn, float boost)
	{
		LevelSettingsManager.ModeSettings mode = new LevelSettingsManager.ModeSettings();
		mode.leaderboard = leaderboard;
		mode.infiniteBullets = infinite;
		mode.bulletLimit = bullets;
		mode.immortal = immortal;
		mode.respawn = respawn;
		mode.maxBoostSpeed = boost;
		return mode;
	}

	private static void BuildRoad()
	{
		GameObject road = Root("Road", Vector3.zero, 0);
		Mesh mesh = new Mesh();
		// First vertex: the wide near edge; last: the narrow far edge (Road reads its extents from them).
		mesh.vertices = new Vector3[] { new Vector3(-32f, -50f, 0f), new Vector3(32f, -50f, 0f), new Vector3(-20f, 50f, 0f), new Vector3(20f, 50f, 0f) };
		road.AddComponent<MeshFilter>().sharedMesh = mesh;
		road.AddComponent<MeshRenderer>();
		road.AddComponent<Road>();
		road.AddComponent<RoadAnimator>().axis = TextureOffsetChange.Axis.y;
		// The traffic spawner finds the top of the road by a ray at this collider, then turns it off.
		BoxCollider model = Child("RoadModel", road.transform, new Vector3(0f, 0f, 1f), 0).AddComponent<BoxCollider>();
		model.size = new Vector3(64f, 100f, 1f);

		GameObject laneChange = Root("LaneChangeTrigger", new Vector3(0f, 10f, 0f), 0);
		laneChange.tag = "LaneChange";
		Trigger(laneChange, new Vector3(48f, 2f, 10f));
		Trigger(Root("TopBorder", new Vector3(0f, 62f, 0f), BorderLayer), new Vector3(200f, 10f, 10f));
	}

	private static void BuildUserCar()
	{
		GameObject car = Root("UserCar", new Vector3(0f, -35f, 0f), PlayerLayer);
		Capsule(car);
		Body(car);
		Sprite("Model", car.transform, Vector3.zero, 4f, 8f, PlayerLayer);
		Explosion(car.transform);
		car.AddComponent<UserCar>();
	}

	private static void BuildTraffic()
	{
		AICarManager traffic = Spawner<AICarManager>("AICarManager", 40f, 2, new float[] { 60f, 150f });
		traffic.enableLaneSwitching = true;
		AICar("AICar", traffic.transform, -1);
		AICar("AICarBlue", traffic.transform, -1);
		AICar("Truck", traffic.transform, 0);
		AICar("Van", traffic.transform, 1);
	}

	private static void AICar(string name, Transform parent, int spawnThreshold)
	{
		GameObject car = Child(name, parent, Vector3.zero, AICarLayer);
		Capsule(car);
		Body(car);
		GameObject model = Sprite("Model", car.transform, Vector3.zero, 4f, 8f, AICarLayer);
		model.AddComponent<PositionBasedChange>().position = 0.5f;
		// Cars coming up from behind slow down inside this box.
		Trigger(Child("collisionTrigger", car.transform, new Vector3(0f, -8f, 0f), AICarLayer), new Vector3(3f, 10f, 2f));
		Explosion(car.transform);
		car.AddComponent<AICar>().spawnThreshold = spawnThreshold;
	}

	private static void BuildRoadside()
	{
		RoadsideObjectManager roadside = Spawner<RoadsideObjectManager>("RoadsideObjectManager", 30f, 7, new float[0]);
		MovingObject tree = Child("Tree", roadside.transform, Vector3.zero, 0).AddComponent<MovingObject>();
		GameObject treeModel = Sprite("Model", tree.transform, Vector3.zero, 6f, 10f, 0);
		treeModel.AddComponent<LookAtMainCamera>();
		tree.scaleObject = true;
		// A bird crosses the tree's top each time the tree comes into view.
		Transform from = Child("BirdStart", tree.transform, new Vector3(-6f, 6f, 0f), 0).transform;
		Transform to = Child("BirdFinish", tree.transform, new Vector3(6f, 6f, 0f), 0).transform;
		MovingObjectHorizontalMovement bird = Sprite("Bird", tree.transform, from.localPosition, 1f, 1f, 0).AddComponent<MovingObjectHorizontalMovement>();
		bird.movingObject = tree;
		bird.start = from;
		bird.finish = to;
		bird.animationTime = 2f;
		bird.audioResourcePath = "";

		MovingObject building = Child("Building", roadside.transform, Vector3.zero, 0).AddComponent<MovingObject>();
		GameObject buildingModel = Sprite("Model", building.transform, Vector3.zero, 8f, 12f, 0);
		exSpriteAnimation frames = buildingModel.AddComponent<exSpriteAnimation>();
		frames.defaultAnimation.name = "Building";
		for (int i = 0; i < 5; i++)
		{
			frames.defaultAnimation.frameInfos.Add(new exSpriteAnimClip.FrameInfo());
		}
		buildingModel.AddComponent<PositionFrameChange>();
		building.scaleObject = true;
	}

	private static void BuildFixedObstacles()
	{
		FixedObstacleManager bridges = Spawner<FixedObstacleManager>("FixedObstacleManager", 100f, 3, new float[0]);
		bridges.populateWithElements = true;
		MovingObject bridge = Child("Bridge", bridges.transform, Vector3.zero, ObstaclesLayer).AddComponent<MovingObject>();
		GameObject model = Sprite("Model", bridge.transform, Vector3.zero, 80f, 6f, ObstaclesLayer);
		// The bridge's two light strips fade into each other.
		ColorChange lights = model.AddComponent<ColorChange>();
		lights.sprites = new MeshFilter[]
		{
			Sprite("LightsLeft", model.transform, new Vector3(-0.3f, 0f, -0.1f), 0.3f, 0.5f, ObstaclesLayer).GetComponent<MeshFilter>(),
			Sprite("LightsRight", model.transform, new Vector3(0.3f, 0f, -0.1f), 0.3f, 0.5f, ObstaclesLayer).GetComponent<MeshFilter>()
		};
		// A bridge launched once points pass each 1000 shows them on its board (after the model, the first child).
		GameObject board = Child("PointsBoard", bridge.transform, new Vector3(0f, 0f, -0.2f), ObstaclesLayer);
		board.AddComponent<exSpriteFont>();
		board.active = false;
		bridge.gameObject.AddComponent<EnablePartsOnInit>().conditionalGameObjects = new GameObject[] { board };
	}

	private static void BuildPowerups()
	{
		PowerupObstacleManager powerups = Spawner<PowerupObstacleManager>("PowerupObstacleManager", 150f, 1, new float[0]);
		GameObject ammo = Child("AmmoPowerup", powerups.transform, Vector3.zero, PowerupLayer);
		Trigger(ammo, new Vector3(3f, 3f, 2f));
		Sprite("Model", ammo.transform, Vector3.zero, 3f, 3f, PowerupLayer);
		ammo.AddComponent<Powerup>().type = PowerupType.Ammo;
	}

	private static void BuildSigns()
	{
		// Made after the roadside spawner, so RoadsideObjectManager.Instance finds that one.
		SideroadTabManager signs = Spawner<SideroadTabManager>("SideroadTabManager", 100f, 3, new float[0]);
		GameObject sign = Child("Sign", signs.transform, Vector3.zero, 0);
		Sprite("Model", sign.transform, Vector3.zero, 6f, 4f, 0).AddComponent<exSpriteFont>();
		sign.AddComponent<TextTab>();
	}

	/// <summary>
	/// A plane crosses above the road at every points threshold.
	/// </summary>
	private static void BuildPlane()
	{
		GameObject path = Root("PlanePath", new Vector3(0f, 30f, -5f), 0);
		Transform from = Child("PlaneStart", path.transform, new Vector3(-100f, 0f, 0f), 0).transform;
		Transform to = Child("PlaneFinish", path.transform, new Vector3(100f, 0f, 0f), 0).transform;
		PointBasedEvent points = path.AddComponent<PointBasedEvent>();
		points.pointInterval = 1000;
		PointTriggeredHorizontalMovement plane = Sprite("Plane", path.transform, from.localPosition, 10f, 6f, 0).AddComponent<PointTriggeredHorizontalMovement>();
		plane.pointEvent = points;
		plane.start = from;
		plane.finish = to;
		plane.animationTime = 5f;
		plane.audioResourcePath = "";
	}

	/// <summary>
	/// The AudioManager with the game's sounds (indexed by Sound) and music, on go while it is inactive, so its
	/// Awake finds them. The Menu scene's is the same; the first one made is kept across levels.
	/// </summary>
	public static void AddAudio(GameObject go)
	{
		AudioManager audio = go.AddComponent<AudioManager>();
		audio.sounds = new AudioClip[] { null, Clip("Pickup"), Clip("Shot"), Clip("ShotDry"), Clip("Reload") };
		audio.music = Clip("GameMusic");
	}

	private static void BuildWeapon(Button fireButton)
	{
		Weapon weapon = Root("Weapon", new Vector3(0f, -500f, 0f), 0).AddComponent<Weapon>();
		weapon.fireButton = fireButton;
		weapon.powerupBonus = 5;
		for (int i = 0; i < 8; i++)
		{
			GameObject bullet = Child("Bullet" + i, weapon.transform, Vector3.zero, BulletLayer);
			bullet.AddComponent<SphereCollider>().radius = 0.5f;
			Body(bullet);
			GameObject impact = Sprite("Impact", bullet.transform, Vector3.zero, 1f, 1f, BulletLayer);
			exSpriteAnimation animation = impact.AddComponent<exSpriteAnimation>();
			animation.defaultAnimation.name = "Impact";
			for (int frame = 0; frame < 3; frame++)
			{
				exSpriteAnimClip.FrameInfo info = new exSpriteAnimClip.FrameInfo();
				info.length = 0.1f;
				animation.defaultAnimation.frameInfos.Add(info);
			}
			bullet.AddComponent<Bullet>();
		}
	}

	private static void BuildHud(Transform hud)
	{
		Label<Distance>("Distance", hud, new Vector2(0f, 4.3f));
		Label<BulletCount>("BulletCount", hud, new Vector2(4.5f, -2f));
		Label<Message>("Message", hud, new Vector2(0f, 2f)).renderer.enabled = false;
		Label<GameOver>("GameOver", hud, new Vector2(0f, 0.5f)).level = Application.loadedLevel;
		Label<PlayerScore>("PlayerScore", hud, new Vector2(0f, -0.5f));
		Label<HighScore>("HighScore", hud, new Vector2(0f, -1.2f));
		Bar("SpeedBar", hud, new Vector2(-5f, 4.3f), 10).gameObject.AddComponent<SpeedBar>();
		Bar("HitPoints", hud, new Vector2(5f, 4.3f), 3).gameObject.AddComponent<HitPoints>();

		GameObject reload = SceneKit.Node("ReloadSignal", hud, new Vector3(4.5f, -1.3f, 0f));
		SceneKit.Sprite("ReloadSprite", reload.transform, Vector3.zero, new Vector2(1.5f, 0.5f));
		reload.AddComponent<ReloadSignal>();

		GameObject duel = SceneKit.Sprite("PlayerDuelBanner", hud, new Vector3(-5f, 3.3f, 0f), new Vector2(3f, 0.6f));
		GameObject highlight = SceneKit.Node("PlayerDuelHighlight", duel.transform, Vector3.zero);
		highlight.AddComponent<PlayerDuelEffect>();
	}

	/// <summary>
	/// The first-run help: arrows over the steering buttons and a caption; it flashes at countdown 3 and a tap
	/// on it hides it.
	/// </summary>
	private static void BuildHelp(Transform hud)
	{
		Button help = SceneKit.Button<Button>("HelpInfo", hud, new Vector2(0f, 0f), new Vector2(6f, 3f));
		GameObject leftArrow = SceneKit.Sprite("HelpArrowLeft", help.transform, new Vector3(-0.9f, -0.5f, 0f), new Vector2(0.1f, 0.2f));
		GameObject rightArrow = SceneKit.Sprite("HelpArrowRight", help.transform, new Vector3(0.9f, -0.5f, 0f), new Vector2(0.1f, 0.2f));
		foreach (GameObject arrow in new GameObject[] { leftArrow, rightArrow })
		{
			Swing swing = arrow.AddComponent<Swing>();
			swing.swingExtent = 0.3f;
			swing.speed = 3f;
		}
		exSpriteFont caption = SceneKit.Caption(help.transform, "HOLD LEFT OR RIGHT TO STEER");

		FlashSprites flash = SceneKit.Node("FlashSprites", hud, Vector3.zero).AddComponent<FlashSprites>();
		flash.helpInfo = help.gameObject;
		flash.sprites = new exSprite[] { help.GetComponent<exSprite>(), leftArrow.GetComponent<exSprite>(), rightArrow.GetComponent<exSprite>() };
		flash.fonts = new exSpriteFont[] { caption };
		flash.countdownActivationValue = 3;
		flash.button = help;
	}

	/// <summary>
	/// The pause switch and the pause menu's content, with the way back to the menu level (made a Menu last).
	/// </summary>
	private static GameObject BuildPause(Camera gui, Transform hud)
	{
		SwitchButton pause = SceneKit.Button<SwitchButton>("PauseButton", hud, new Vector2(7.5f, 4.3f), new Vector2(1f, 1f));
		pause.gameObject.AddComponent<ChangePause>();
		GameObject menu = SceneKit.MenuRoot("PauseMenu", gui, 5f);
		SceneKit.Sprite("PausePanel", menu.transform, Vector3.zero, new Vector2(8f, 5f));
		DelayButton back = SceneKit.Button<DelayButton>("BackButtonInGame", menu.transform, new Vector2(0f, -1f), new Vector2(2.4f, 1.2f));
		LoadLevel load = back.gameObject.AddComponent<LoadLevel>();
		load.modeName = "BackButtonInGame";
		load.levelName = MenuLevel;
		SceneKit.Caption(back.transform, "MENU");
		DelayButton restart = SceneKit.Button<DelayButton>("RestartPauseButton", menu.transform, new Vector2(-2.7f, -1f), new Vector2(2.4f, 1.2f));
		restart.gameObject.AddComponent<LoadLevel>().modeName = "RestartPauseButton";
		SceneKit.Caption(restart.transform, "RESTART");
		ShopSceneParts.AddInGame(menu.transform);
		return menu;
	}

	/// <summary>
	/// The play menu the restart buttons open (with time stopped): the modes, each restarting the level in that
	/// mode as the Menu scene's mode buttons start it (made a Menu last).
	/// </summary>
	private static GameObject BuildPlayMenu(Camera gui)
	{
		float width = 10f * Screen.width / Screen.height;
		GameObject menu = SceneKit.MenuRoot("PlayMenu", gui, 5f);
		SceneKit.Sprite("PlayMenuBackground", menu.transform, Vector3.zero, new Vector2(width, 10f));
		string[] modes = { "Normal", "Fun", "Kids", "Baby" };
		for (int i = 0; i < modes.Length; i++)
		{
			DelayButton button = SceneKit.Button<DelayButton>(modes[i], menu.transform, new Vector2(-3.75f + 2.5f * i, 0f), new Vector2(2.2f, 1.2f));
			LoadLevel load = button.gameObject.AddComponent<LoadLevel>();
			load.levelName = MenuScene.GameLevel;
			load.modeName = modes[i];
			load.savePref = true;
			SceneKit.Caption(button.transform, modes[i].ToUpper());
		}
		return menu;
	}

	/// <summary>
	/// The buttons shown under the score at game over: play again (the play menu) and back to the menu level
	/// (made a Menu last).
	/// </summary>
	private static GameObject BuildGameOver(Camera gui)
	{
		GameObject menu = SceneKit.MenuRoot("GameOverMenu", gui, 5f);
		DelayButton again = SceneKit.Button<DelayButton>("PlayAgain", menu.transform, new Vector2(-1.5f, -2.5f), new Vector2(2.4f, 1.2f));
		again.gameObject.AddComponent<LoadLevel>().modeName = "PlayAgain";
		SceneKit.Caption(again.transform, "PLAY AGAIN");
		DelayButton back = SceneKit.Button<DelayButton>("BackButtonInGameOVER", menu.transform, new Vector2(1.5f, -2.5f), new Vector2(2.4f, 1.2f));
		LoadLevel load = back.gameObject.AddComponent<LoadLevel>();
		load.modeName = "BackButtonInGameOVER";
		load.levelName = MenuLevel;
		SceneKit.Caption(back.transform, "MENU");
		return menu;
	}

	private static GameLockedHoldButton HeldButton(string name, Transform hud, Vector2 position)
	{
		GameLockedHoldButton button = SceneKit.Button<GameLockedHoldButton>(name, hud, position, new Vector2(2.5f, 2.5f));
		// The pressed look is an overlay, shown while the button is held.
		button.stateEnabled = SceneKit.Sprite(name + "Pressed", button.transform, new Vector3(0f, 0f, -0.1f), new Vector2(1f, 1f)).GetComponent<Renderer>();
		return button;
	}

	private static T Label<T>(string name, Transform hud, Vector2 position) where T : Label
	{
		GameObject go = SceneKit.Node(name, hud, new Vector3(position.x, position.y, 0f));
		go.AddComponent<MeshRenderer>();
		go.AddComponent<exSpriteFont>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A bar of count elements, laid out as the editor leaves it (ElementsBar runs in edit mode).
	/// </summary>
	private static ElementsBar Bar(string name, Transform hud, Vector2 position, int count)
	{
		GameObject go = SceneKit.Node(name, hud, new Vector3(position.x, position.y, 0f));
		ElementsBar bar = go.AddComponent<ElementsBar>();
		bar.elementCount = count;
		bar.bounds = new Bounds(Vector3.zero, new Vector3(3f, 0.4f, 0f));
		bar.elements = new Renderer[count];
		for (int i = 0; i < count; i++)
		{
			GameObject element = SceneKit.Node(name + "Element" + i, go.transform, new Vector3(-1.5f + 3f * (i + 0.5f) / count, 0f, 0f));
			bar.elements[i] = element.AddComponent<MeshRenderer>();
		}
		return bar;
	}

	/// <summary>
	/// A spawner far below the road, where its parked pool waits, inactive once the settings are loaded.
	/// </summary>
	private static T Spawner<T>(string name, float interval, int copies, float[] thresholds) where T : ObstacleManager
	{
		T spawner = Root(name, new Vector3(0f, -1000f, 0f), 0).AddComponent<T>();
		spawner.spawnInterval = interval;
		spawner.additionalObjectsCount = copies;
		spawner.spawnThresholds = thresholds;
		return spawner;
	}

	private static void Explosion(Transform parent)
	{
		GameObject explosion = Child("Explosion", parent, new Vector3(0f, 0f, -1f), 0);
		explosion.AddComponent<MeshRenderer>();
		exSpriteAnimation animation = explosion.AddComponent<exSpriteAnimation>();
		animation.defaultAnimation.name = "Explosion";
		for (int frame = 0; frame < 5; frame++)
		{
			exSpriteAnimClip.FrameInfo info = new exSpriteAnimClip.FrameInfo();
			info.length = 0.2f;
			animation.defaultAnimation.frameInfos.Add(info);
		}
		explosion.AddComponent<Explosion>();
	}

	private static void Capsule(GameObject go)
	{
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
		capsule.radius = 2f;
		capsule.height = 8f;
	}

	private static void Body(GameObject go)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}

	private static BoxCollider Trigger(GameObject go, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	/// <summary>
	/// A flat sprite width x height in the XY plane: its mesh, renderer and exSprite.
	/// </summary>
	private static GameObject Sprite(string name, Transform parent, Vector3 localPosition, float width, float height, int layer)
	{
		GameObject go = Child(name, parent, localPosition, layer);
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]
		{
			new Vector3(-width / 2f, -height / 2f, 0f), new Vector3(width / 2f, -height / 2f, 0f),
			new Vector3(-width / 2f, height / 2f, 0f), new Vector3(width / 2f, height / 2f, 0f)
		};
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<exSprite>();
		return go;
	}

	private static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// A top-level object, inactive until the end of Build.
	/// </summary>
	private static GameObject Root(string name, Vector3 position, int layer)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		go.layer = layer;
		go.transform.position = position;
		roots.Add(go);
		return go;
	}

	private static GameObject Child(string name, Transform parent, Vector3 localPosition, int layer)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}
}
