using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Spawns traffic cars into evenly spaced lanes with a random speed around the base speed.
/// </summary>
public class AICarManager : ObstacleManager
{
	private static AICarManager instance;

	public bool enableLaneSwitching;

	public bool enableMultilaneSpawns;

	private Vector3 edge;

	public float multiLaneProbability = 0.5f;

	public float speedVariation = 0.15f;

	public static AICarManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = UnityEngine.Object.FindObjectOfType(typeof(AICarManager)) as AICarManager;
			}
			return instance;
		}
	}

	public float BaseCarSpeed
	{
		get
		{
			return baseObtacleSpeed;
		}
	}

	protected override void Init()
	{
		base.Init();
		LevelManager.Instance.LevelStateChange += HandleLevelManagerInstanceLevelStateChange;
	}

	public Vector3[] LanePositions
	{
		get
		{
			return spawnPositions;
		}
	}

	protected override void Start()
	{
		base.Start();
		FindEdge();
	}

	/// <summary>
	/// Finds the world point at the top-centre of the screen on the road; the road collider is then
	/// disabled so later raycasts pass through it.
	/// </summary>
	private void FindEdge()
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height, 0f));
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo, 1000f) && hitInfo.collider.name == "RoadModel")
		{
			edge = hitInfo.point;
			hitInfo.collider.enabled = false;
		}
		else
		{
			// Without a road hit, the top-right screen corner at the camera-to-road distance is
			// used instead.
			edge = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Vector3.Distance(Camera.main.transform.position, Road.Instance.transform.position)));
		}
	}

	protected override bool IsSpawnTime()
	{
		if (LevelManager.Instance.IsStarted)
		{
			return base.IsSpawnTime();
		}
		return false;
	}

	/// <summary>
	/// Lane centres split the road width evenly: ExtentMax 10 and 2 lanes give a lane width of 10
	/// and centres at x = -5 and 5.
	/// </summary>
	protected override void InitSpawnPositions()
	{
		Vector3 baseFinishPosition = MovingObjectManager.Instance.BaseFinishPosition;
		spawnPositions = new Vector3[Road.Instance.LaneNumber];
		float num = Road.Instance.ExtentMax * 2f;
		float num2 = num / (float)(spawnPositions.Length * 2);
		for (int i = 0; i < spawnPositions.Length; i++)
		{
			Vector3 vector = baseFinishPosition;
			vector.x = (0f - Road.Instance.ExtentMax) + num2 * (float)(1 + i * 2);
			spawnPositions[i] = vector;
		}
	}

	protected override void SpawnObstacle(int positionIndex, MovingObject element)
	{
		if (element != null)
		{
			AICar aICar = (AICar)element;
			if (enableLaneSwitching)
			{
				aICar.SetChangeLaneData(currentSpawn, positionIndex);
			}
			Vector3[] array = CreatePath(positionIndex, aICar);
			// Speed varies by up to plus or minus speedVariation: base 35 and 0.15 give a value
			// between 29.75 and 40.25.
			MovingObjectManager.Instance.LaunchObject(baseObtacleSpeed + UnityEngine.Random.Range((0f - baseObtacleSpeed) * speedVariation, baseObtacleSpeed * speedVariation), element.gameObject, obstacleColliderSize, array[0], array[1], false);
		}
	}

	/// <summary>
	/// Returns start and finish; the start moves back by half the sprite height so the car appears
	/// off screen, and the finish moves on past the bottom edge.
	/// </summary>
	public Vector3[] CreatePath(int positionIndex, AICar aiCar)
	{
		Vector3 vector = spawnPositions[positionIndex];
		Vector3 vector2 = MovingObjectManager.Instance.CreateStartPosition(vector);
		// A zero edge is read as "not found", so the start keeps the height from
		// CreateStartPosition.
		if (edge != default(Vector3))
		{
			vector2.y = edge.y;
		}
		vector2 += (vector2 - vector).normalized * aiCar.Model.renderer.bounds.extents.y;
		vector += (vector - vector2).normalized * aiCar.Model.renderer.bounds.size.y * Road.Instance.Height / 4f;
		return new Vector3[2] { vector2, vector };
	}

	/// <summary>
	/// Multi-lane spawns fill all lanes but one, always leaving a gap; otherwise exactly one lane
	/// is used. Lanes are drawn without repeats.
	/// </summary>
	protected override List<int> CreateSpawnPointList()
	{
		int num = 1;
		if (enableMultilaneSpawns && UnityEngine.Random.Range(0f, 1f) < multiLaneProbability)
		{
			num = spawnPositions.Length - 1;
		}
		List<int> list = Enumerable.Range(0, spawnPositions.Length).ToList();
		List<int> list2 = new List<int>();
		while (num-- > 0)
		{
			int num2 = list[UnityEngine.Random.Range(0, list.Count)];
			list2.Add(num2);
			list.Remove(num2);
		}
		return list2;
	}

	/// <summary>
	/// Multi-lane spawns switch on once the level reaches START and are not switched off here.
	/// </summary>
	private void HandleLevelManagerInstanceLevelStateChange(LevelManager.LevelState obj)
	{
		if (obj == LevelManager.LevelState.START)
		{
			enableMultilaneSpawns = true;
		}
	}
}
