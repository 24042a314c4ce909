/*
 * Plays the car game level with the real scene objects and a fixed random seed. The host's tap,
 * down and up commands act as the player, and PlayerLoop advances time. Tests read state through
 * singletons (LevelManager, UserCar, AICarManager, Weapon), through the text of sprite fonts, and
 * through the children of the spawner objects, which form the object pools. Some tests launch pool
 * elements by hand with Begin to set up collisions, lane changes or pickups at chosen positions.
 * Mode is chosen through PlayerPrefs before the level loads and decides lives, respawning and
 * bullet counting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The car game (issue 7) through the Game scene as the example builds it: the loop runs the level, taps go in
/// as the host gives them (steer left 136 612, right 1144 612, fire 964 612, help 640 360).
/// </summary>
public class GameTests : TestWorld
{
	/// <summary>
	/// Loads the Game level in a mode (PlayerPrefs "ModePlayed": 1 Normal, 2 Fun, 3 Baby, 4 Kids).
	/// </summary>
	private static void Start(int mode = 1, Action prefs = null)
	{
		ResetWorld(RuntimePlatform.Android);
		// The mode is read when the level loads, so it and any other prefs must be set before
		// LoadLevel.
		PlayerPrefs.SetInt("ModePlayed", mode);
		if (prefs != null)
		{
			prefs();
		}
		// A fixed seed makes spawn times, lanes and lane changes repeat from run to run, which the
		// counts and ranges below depend on.
		UnityEngine.Random.seed = 7;
		PlayerLoop.RegisterScene("Game", GameScene.Build);
		Application.LoadLevel("Game");
		// Half a second lets the scene's objects start before the test looks at them.
		PlayerLoop.Run(0.5f);
	}

	private static string Text(string name)
	{
		// Gives the text shown by the sprite font on the named object.
		return GameObject.Find(name).GetComponent<exSpriteFont>().text;
	}

	/// <summary>
	/// A spawner's pool is the list of its direct children, taken in transform order with their T
	/// component.
	/// </summary>
	private static List<T> Pool<T>(string spawner) where T : MovingObject
	{
		List<T> pool = new List<T>();
		foreach (Transform child in GameObject.Find(spawner).transform)
		{
			pool.Add(child.GetComponent<T>());
		}
		return pool;
	}

	private static T Launch<T>(string spawner, Vector3 at, float speed) where T : MovingObject
	{
		// Takes the first element of the pool that is not running and sends it from at toward a
		// point 300 units lower, at the given speed.
		T element = Pool<T>(spawner).Find(e => !e.IsRunning);
		element.Begin(at, at - Vector3.up * 300f, speed);
		return element;
	}

	private static int Shown(string bar)
	{
		// Counts the bar's enabled renderers, which is how many of its segments are shown.
		return Array.FindAll(GameObject.Find(bar).GetComponent<ElementsBar>().elements, r => r.enabled).Length;
	}

	[Fact]
	public void ARunCountsDownStartsAndScoresTheDistanceDriven()
	{
		// Mode 3 is Baby, used here and below wherever lives must not get in the way.
		Start(3);
		List<int> countdown = new List<int>();
		LevelManager.Instance.CountDownChange += countdown.Add;
		Assert.False(LevelManager.Instance.IsStarted || AICarManager.Instance.enableMultilaneSpawns);
		PlayerLoop.Run(3f);
		// The countdown steps 2, 1, 0 over three seconds. Multilane spawning only starts once it
		// reaches 0.
		Assert.Equal(new[] { 2, 1, 0 }, countdown);
		Assert.True(LevelManager.Instance.IsStarted && LevelManager.Instance.IsRunning);
		Assert.True(AICarManager.Instance.enableMultilaneSpawns);
		float speed = UserCar.Instance.CurrentSpeed;
		Assert.InRange(speed, 35f, 45f);
		Assert.Equal(LevelManager.Instance.Points.ToString(), Text("Distance"));
		// The speed bar shows tenths of three quarters of the boost speed, truncated. With a speed
		// of 40 and a MaxBoostSpeed of 80, 10 × 40 / 60 = 6.67 gives 6 segments.
		Assert.Equal((int)(10 * speed / (0.75f * UserCar.Instance.MaxBoostSpeed)), Shown("SpeedBar"));
		Assert.True(GameObject.Find("Road").renderer.material.mainTextureOffset.y > 0f);
		int points = LevelManager.Instance.Points;
		PlayerLoop.Run(10f);
		Assert.Equal(50f, UserCar.Instance.BaseMaxSpeed);
		// Ten more seconds raise the base maximum speed to 50 and add 250 to 550 points, about one
		// point per unit driven at these speeds.
		Assert.InRange(LevelManager.Instance.Points - points, 250, 550);
	}

	[Fact]
	public void HeldButtonsSteerAndOffTheRoadTheCarSlows()
	{
		Start(3);
		PlayerLoop.Run(4f);
		// Holding right moves the car 5 to 20 units in 0.3 seconds. Three more seconds push it to
		// about 30, off the road.
		Host.Execute("down 1144 612");
		PlayerLoop.Run(0.3f);
		Assert.InRange(UserCar.Instance.transform.position.x, 5f, 20f);
		PlayerLoop.Run(3f);
		Host.Execute("up 1144 612");
		Assert.InRange(UserCar.Instance.transform.position.x, 29f, 31f);
		// Off the road, speed falls to about 65 percent of 45, within ±3.
		Assert.InRange(UserCar.Instance.CurrentSpeed, 0.65f * 45f - 3f, 0.65f * 45f + 3f);
		Host.Execute("down 136 612");
		PlayerLoop.Run(1f);
		Assert.True(UserCar.Instance.transform.position.x < 10f);
	}

	[Fact]
	public void TrafficAndSpawnersFillTheRoad()
	{
		Start(3);
		// Two bridges fill the road at the start, and the first spawn comes at once.
		Assert.Equal(3, Pool<MovingObject>("FixedObstacleManager").FindAll(b => b.IsRunning).Count);
		// Three lanes, 16 units apart, centred on x = 0.
		Assert.Equal(new[] { -16f, 0f, 16f }, Array.ConvertAll(AICarManager.Instance.LanePositions, p => p.x));
		List<float> gaps = new List<float>();
		float driven = 0f;
		foreach (MovingObject roadside in Pool<MovingObject>("RoadsideObjectManager"))
		{
			// Before the first sign, which restarts the roadside timer.
			roadside.StartRunning += () => { if (LevelManager.Instance.Points < 990) gaps.Add(driven); driven = 0f; };
		}
		List<string> signs = new List<string>();
		foreach (TextTab sign in Pool<TextTab>("SideroadTabManager"))
		{
			sign.StartRunning += () => signs.Add(sign.Text);
		}
		HashSet<AICar> cars = new HashSet<AICar>();
		string log = Logged(() =>
		{
			// 1800 frames are run while the distance is summed as speed × frame time.
			for (int frame = 0; frame < 60 * 30; frame++)
			{
				PlayerLoop.Frame();
				driven += Time.deltaTime * UserCar.Instance.CurrentSpeed;
				foreach (AICar car in Pool<AICar>("AICarManager").FindAll(c => c.IsRunning))
				{
					Assert.True(LevelManager.Instance.IsStarted);
					// Every running traffic car stays within 15 percent of 35, that is from 29.75
					// to 40.25, and none runs before the countdown ends.
					Assert.InRange(car.Speed, 35f * 0.85f, 35f * 1.15f);
					cars.Add(car);
				}
			}
		});
		Assert.True(cars.Count >= 4);
		// Trucks join the pool at 60 units of distance; vans wait for 150, not reached by a car held up by traffic.
		Assert.Contains(":AICarManager:60", log);
		Assert.DoesNotContain(":AICarManager:150", log);
		Assert.DoesNotContain(cars, car => car.name.StartsWith("Van"));
		// Roadside objects come every 30 units driven, give or take 10 %.
		Assert.True(gaps.Count > 20);
		// The first gap is measured from the start of the level, not from an earlier object, so it
		// is left out.
		Assert.All(gaps.GetRange(1, gaps.Count - 1), gap => Assert.InRange(gap, 26f, 34f));
		// Exactly two side-road signs appear in the run, both reading 1000.
		Assert.Equal(new[] { "1000", "1000" }, signs);
	}

	[Fact]
	public void APrefilledRoadTakesWhatThePoolHas()
	{
		Start(3);
		// One bridge for the two places of the road.
		GameObject few = new GameObject("FewBridges");
		GameObject bridge = new GameObject("Bridge");
		bridge.transform.parent = few.transform;
		bridge.AddComponent<MovingObject>();
		FixedObstacleManager manager = few.AddComponent<FixedObstacleManager>();
		manager.spawnThresholds = new float[0];
		manager.populateWithElements = true;
		PlayerLoop.Frame();
		// Filling the road with fewer pool elements than places must raise no exception and must
		// still start the one bridge.
		Assert.Equal(0, Count("Exception"));
		Assert.True(bridge.GetComponent<MovingObject>().IsRunning);
	}

	[Theory]
	[InlineData(0, 2)]
	[InlineData(2, 0)]
	public void AtALaneChangeACarTakesTheFreeNeighbourLane(int taken, int expected)
	{
		Start(3);
		List<AICar> pool = Pool<AICar>("AICarManager");
		List<MovingObject> batch = new List<MovingObject> { pool[0], pool[1] };
		// pool[1] holds lane taken, and pool[0] sits in lane 1, the middle lane, within the same
		// batch. The only free neighbour is then the other outer lane: 0 gives 2, and 2 gives 0.
		pool[1].SetChangeLaneData(batch, taken);
		pool[0].SetChangeLaneData(batch, 1);
		// A lane change is not certain on any single pass. Each pass moves the car from 40 to 13
		// units up and gives it two frames, for up to 20 tries.
		for (int attempt = 0; attempt < 20 && !pool[0].IsChangingLane; attempt++)
		{
			pool[0].Begin(new Vector3(0f, 40f, 0f), new Vector3(0f, -300f, 0f), 40f);
			PlayerLoop.Frame();
			pool[0].Begin(new Vector3(0f, 13f, 0f), new Vector3(0f, -300f, 0f), 40f);
			PlayerLoop.Frame();
			PlayerLoop.Frame();
		}
		Assert.True(pool[0].IsChangingLane);
		Assert.Equal(expected, pool[0].LocalLane);
	}

	[Fact]
	public void WithoutLaneSwitchingACarKeepsItsLane()
	{
		Start(3);
		// The same pass as above, with switching off, must never start a lane change or log an
		// exception.
		AICarManager.Instance.enableLaneSwitching = false;
		AICar car = Pool<AICar>("AICarManager")[0];
		for (int attempt = 0; attempt < 10; attempt++)
		{
			car.Begin(new Vector3(0f, 40f, 0f), new Vector3(0f, -300f, 0f), 40f);
			PlayerLoop.Frame();
			car.Begin(new Vector3(0f, 13f, 0f), new Vector3(0f, -300f, 0f), 40f);
			PlayerLoop.Frame();
			PlayerLoop.Frame();
			Assert.False(car.IsChangingLane);
		}
		Assert.Equal(0, Count("Exception"));
	}

	[Fact]
	public void ACarBehindASlowerCarTakesItsSpeed()
	{
		Start(3);
		AICar ahead = Launch<AICar>("AICarManager", new Vector3(30f, 0f, 0f), 30f);
		// The car behind starts 8 units below at 40. Within 0.1 seconds it must match the 30 of
		// the car ahead, and the car ahead keeps its own speed.
		AICar behind = Launch<AICar>("AICarManager", new Vector3(30f, -8f, 0f), 40f);
		PlayerLoop.Run(0.1f);
		Assert.Equal(30f, behind.Speed);
		Assert.Equal(30f, ahead.Speed);
	}

	[Theory]
	[InlineData(0f, -28f, UserCar.CollisionType.Front)]
	[InlineData(3.5f, -35f, UserCar.CollisionType.Side)]
	public void AnAICarCapsTheSpeedAndTakesALife(float x, float y, UserCar.CollisionType expected)
	{
		// Mode 1, Normal, the default.
		Start();
		PlayerLoop.Run(4f);
		List<UserCar.CollisionType> hits = new List<UserCar.CollisionType>();
		UserCar.Instance.CarCollisionEnter += (collision, type) => hits.Add(type);
		float before = UserCar.Instance.CurrentSpeed;
		// x = 0 and y = -28 put the car straight in front of the player's car, while x = 3.5 and y
		// = -35 bring it in from the side. Three frames are enough for exactly one hit.
		Launch<AICar>("AICarManager", new Vector3(x, y, 0f), 20f);
		for (int frame = 0; frame < 3; frame++)
		{
			PlayerLoop.Frame();
		}
		Assert.Equal(new[] { expected }, hits);
		// One hit takes one life: Lives and the hit-point bar both show 2.
		Assert.Equal(2, LevelManager.Instance.Lives);
		Assert.Equal(2, Shown("HitPoints"));
		// A front hit takes the other car's speed at once; a side hit eases toward it.
		if (expected == UserCar.CollisionType.Front)
		{
			Assert.Equal(20f, UserCar.Instance.CurrentSpeed, 2);
		}
		else
		{
			Assert.InRange(UserCar.Instance.CurrentSpeed, 20.5f, before - 0.5f);
		}
	}

	/// <summary>
	/// Killed in a side hit: in Normal that car's later explosion gives the dead car no speed back; in Kids the
	/// respawned car speeds up at the usual rate, not the side hit's.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void ACarKilledInAHitForgetsTheHit(int mode)
	{
		Start(mode);
		PlayerLoop.Run(4f);
		// Two lives are taken first, so the side hit kills the car.
		LevelManager.Instance.DecreaseLife(2);
		AICar car = Launch<AICar>("AICarManager", new Vector3(3.5f, -35f, 0f), 20f);
		PlayerLoop.Run(0.1f);
		Assert.False(UserCar.Instance.IsAlive);
		if (mode == 1)
		{
			// In Normal there is no respawn. The hitting car's explosion must not give the dead
			// car any speed back, so MaxSpeed stays 0.
			car.Explode();
			PlayerLoop.Run(0.5f);
			Assert.Equal(0f, UserCar.Instance.MaxSpeed);
			return;
		}
		// In Kids mode the car respawns. From its speed at that point, half a second must add at
		// least 1 but no more than half the gap to 45; from 10, that is 11 to 27.5.
		while (!UserCar.Instance.IsAlive)
		{
			PlayerLoop.Frame();
		}
		float speed = UserCar.Instance.CurrentSpeed;
		PlayerLoop.Run(0.5f);
		Assert.InRange(UserCar.Instance.CurrentSpeed, speed + 1f, speed + 0.5f * (45f - speed));
	}

	[Fact]
	public void AtNoLivesTheGameEndsKeepsTheBestScoreAndReloads()
	{
		// A stored best of 100000 cannot be beaten, so the high-score text shows it unchanged.
		Start(1, () => PlayerPrefs.SetInt("leaderboardID_Normal", 100000));
		PlayerLoop.Run(4f);
		int overs = 0;
		LevelManager first = LevelManager.Instance;
		first.GameOver += () => overs++;
		// The third decrease ends the game. The fourth must not raise GameOver again, so overs
		// stays 1.
		for (int i = 0; i < 4; i++)
		{
			first.DecreaseLife(1);
		}
		Assert.Equal(1, overs);
		Assert.False(UserCar.Instance.IsAlive);
		Assert.Equal("Your Score: " + first.Points, Text("PlayerScore"));
		Assert.Equal("High Score: 100000", Text("HighScore"));
		// One frame after game over the text counts down from 5. After 5.2 seconds the level has
		// reloaded with a new LevelManager and 0 points.
		PlayerLoop.Frame();
		Assert.EndsWith("Restarting in 5", Text("GameOver"));
		PlayerLoop.Run(5.2f);
		Assert.NotSame(first, LevelManager.Instance);
		Assert.Equal(0, LevelManager.Instance.Points);

		// With the stored best lowered to 1, the new run's score replaces it when that game ends.
		PlayerPrefs.SetInt("leaderboardID_Normal", 1);
		PlayerLoop.Run(4f);
		LevelManager.Instance.DecreaseLife(3);
		Assert.Equal(LevelManager.Instance.Points, PlayerPrefs.GetInt("leaderboardID_Normal"));
	}

	[Theory]
	[InlineData(3, 3)]
	[InlineData(4, 3)]
	public void ImmortalModesKeepTheirLivesAndRespawnModesGetThemBack(int mode, int lives)
	{
		Start(mode);
		PlayerLoop.Run(4f);
		int overs = 0;
		LevelManager.Instance.GameOver += () => overs++;
		// Losing three lives leaves the Baby car alive and kills the Kids car. After 2.5 seconds
		// both have three lives and are alive, and no GameOver has been raised.
		LevelManager.Instance.DecreaseLife(3);
		Assert.Equal(mode == 3, UserCar.Instance.IsAlive);
		PlayerLoop.Run(2.5f);
		Assert.Equal(lives, LevelManager.Instance.Lives);
		Assert.Equal(0, overs);
		Assert.True(UserCar.Instance.IsAlive);
	}

	[Fact]
	public void FiveHitsExplodeACarAndAmmoPowerupsRefill()
	{
		Start();
		PlayerLoop.Run(4f);
		// The target starts 10 units ahead at the player's own speed, so it stays in the line of
		// fire.
		AICar target = Launch<AICar>("AICarManager", new Vector3(0f, 10f, 0f), UserCar.Instance.CurrentSpeed);
		bool exploded = false;
		target.CarExploded += car => exploded = true;
		for (int shot = 0; shot < 5; shot++)
		{
			// Each shot shows the reload sprite, and 0.6 seconds of waiting passes it. Five hits
			// explode the target and leave 5 of the 10 bullets.
			Host.Execute("tap 964 612");
			Assert.True(GameObject.Find("ReloadSprite").GetComponent<exSprite>().enabled);
			PlayerLoop.Run(0.6f);
		}
		Assert.True(exploded);
		Assert.Equal("5", Text("BulletCount"));
		// The pickup is launched at y = -33, onto the player's car. Taking it adds 5 bullets, back
		// to 10, and plays the pickup sound.
		string log = Logged(() => Launch<Powerup>("PowerupObstacleManager", new Vector3(0f, -33f, 0f), 40f));
		log += Logged(() => PlayerLoop.Run(0.1f));
		Assert.Equal("10", Text("BulletCount"));
		Assert.Contains("Sound Pickup", log);
		// With the bullet limit at 0, a shot only plays the dry sound.
		Weapon.Instance.BulletLimit = 0;
		Assert.Contains("Sound ShotDry", Logged(() => Host.Execute("tap 964 612")));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void AmmoPowerupsComeOnlyWhenBulletsAreCounted(int mode, bool spawned)
	{
		Start(mode);
		PlayerLoop.Run(1f);
		Assert.Equal(spawned, Pool<Powerup>("PowerupObstacleManager").Exists(p => p.IsRunning));
		// Normal counts bullets from 10 and spawns ammo pickups. Fun shows 9999 and spawns none.
		Assert.Equal(spawned ? "10" : "9999", Text("BulletCount"));
	}

	[Fact]
	public void TheHelpFlashesOnTheFirstRunOnlyAndPrefsTuneTheLevel()
	{
		// The turn-speed and max-speed prefs are applied to the car when the level loads.
		Start(1, () => { PlayerPrefs.SetFloat("Turn Speed", 70f); PlayerPrefs.SetFloat("Max Speed", 120f); });
		Assert.NotNull(GameObject.Find("HelpInfo"));
		Assert.Equal(70f, UserCar.Instance.turningSpeedModifier);
		Assert.Equal(120f, UserCar.Instance.MaxBoostSpeed);
		// A tap at the centre closes the help. The first-run flag, once set to 1, keeps it away
		// when the level is reloaded.
		Host.Execute("tap 640 360");
		Assert.Null(GameObject.Find("HelpInfo"));
		Application.LoadLevel("Game");
		PlayerLoop.Run(0.5f);
		Assert.Null(GameObject.Find("HelpInfo"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeStartPlayerPref"));
	}

	[Fact]
	public void APointEventFromAThresholdComesAnIntervalPastIt()
	{
		Start(3);
		PointBasedEvent points = new GameObject("Points").AddComponent<PointBasedEvent>();
		// Starting at 100 with an interval of 100, the event first fires at 200. Only one event is
		// expected before 300; the range allows the point step of a single frame.
		points.pointStartThreshold = 100;
		points.pointInterval = 100;
		List<int> reached = new List<int>();
		points.PointThresholdReached += () => reached.Add(LevelManager.Instance.Points);
		while (LevelManager.Instance.Points < 300)
		{
			PlayerLoop.Frame();
		}
		Assert.InRange(Assert.Single(reached), 200, 202);
	}

	[Fact]
	public void EffectsFollowPointsPositionsAndTime()
	{
		Start(3);
		Transform arrow = GameObject.Find("HelpArrowLeft").transform;
		Vector3 arrowStart = arrow.position;
		Mesh lights = GameObject.Find("LightsLeft").GetComponent<MeshFilter>().sharedMesh;
		List<int> reached = new List<int>();
		// The plane's own point event, from the scene, must fire once between 1000 and 1010
		// points.
		GameObject.Find("PlanePath").GetComponent<PointBasedEvent>().PointThresholdReached += () => reached.Add(LevelManager.Instance.Points);
		List<string> boards = new List<string>();
		foreach (MovingObject bridge in Pool<MovingObject>("FixedObstacleManager"))
		{
			GameObject board = bridge.GetComponent<EnablePartsOnInit>().conditionalGameObjects[0];
			// Each bridge records its board text when it starts running, or "off" when the board
			// is inactive.
			bridge.StartRunning += () => boards.Add(board.active ? board.GetComponent<exSpriteFont>().text : "off");
		}
		PlayerLoop.Run(1f);
		Assert.NotEqual(arrowStart, arrow.position);
		// After one second the arrow has moved, the lights' alpha is inside its range, and the
		// duel highlight is within its track.
		Assert.InRange(lights.colors[0].a, 0.26f, 0.74f);
		float duel = GameObject.Find("PlayerDuelHighlight").transform.localPosition.x;
		Assert.InRange(duel, -94f, 95f);
		PlayerLoop.Run(30f);
		Assert.Single(reached);
		Assert.InRange(reached[0], 1000, 1010);
		Assert.True(GameObject.Find("Plane").transform.position.x > -100f);
		// The first bridge launched past 1000 points shows them; those before have their board off.
		Assert.Equal("1000", Assert.Single(boards, b => b != "off"));
		Assert.Equal("off", boards[0]);
		foreach (MovingObject building in Pool<MovingObject>("RoadsideObjectManager").FindAll(b => b.IsRunning && b.name.StartsWith("Building")))
		{
			// Buildings on the left of the road are flipped horizontally, those on the right are
			// not.
			Assert.Equal(building.transform.position.x < 0f, building.Model.GetComponent<exSprite>().isHFlipped);
		}
		foreach (AICar car in Pool<AICar>("AICarManager").FindAll(c => c.IsRunning && Math.Abs(c.transform.position.x) > 4f))
		{
			// The model of a car away from the centre is offset to the same side as the car, and
			// trees are drawn with a tilt.
			Assert.Equal(Math.Sign(car.transform.position.x), Math.Sign(car.Model.localPosition.x));
		}
		foreach (MovingObject tree in Pool<MovingObject>("RoadsideObjectManager").FindAll(t => t.IsRunning && t.name.StartsWith("Tree")))
		{
			Assert.NotEqual(0f, tree.Model.localRotation.eulerAngles.x);
		}
	}
}
