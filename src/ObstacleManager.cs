/*
 * Spawns pooled obstacles onto road lanes as the player drives. Init runs once level settings are
 * loaded. It builds spawn positions, clones each child, pools the objects whose threshold is -1,
 * deactivates them all and subscribes to Counter's per-frame Tick. Each tick adds the next stage's
 * objects once the distance passes that stage's threshold, spawns a batch when the timer reaches
 * the current interval, and advances the distance. Distance and timer both grow by the player's
 * speed above obstacle speed, so spawning follows the ground covered rather than elapsed time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ObstacleManager : MonoBehaviour
{
	/// <summary>
	/// Distance at which each stage's objects join the pool, indexed by stage number.
	/// </summary>
	public float[] spawnThresholds;

	public float spawnInterval = 100f;

	protected int initialSpawnThresholdValue = -1;

	public float spawnIntervalVariationExtent = 0.1f;

	public float spawnStartDelay;

	protected Vector2 obstacleColliderSize = new Vector2(3.85f, 20f);

	public float baseObtacleSpeed = 35f;

	private float spawnTimer;

	private float distanceTotal;

	public int additionalObjectsCount;

	protected int nextSpawnThreshold;

	protected float spawnIntervalCurrent;

	private List<MovingObject> elementPool;

	private MovingObject[] elementsAll;

	protected Vector3[] spawnPositions;

	protected List<int> spawnList;

	protected List<MovingObject> currentSpawn;

	protected virtual void Start()
	{
		if (LevelSettingsManager.settingsLoaded)
		{
			Init();
		}
		else
		{
			LevelSettingsManager.SettingsLoaded += Init;
		}
	}

	protected virtual void OnDestroy()
	{
		LevelSettingsManager.SettingsLoaded -= Init;
	}

	protected virtual void Init()
	{
		LevelSettingsManager.SettingsLoaded -= Init;
		InitSpawnPositions();
		InitMovingObjects();
		Counter.Instance.Tick += HandleTick;
		spawnTimer = spawnInterval * 0.1f;
	}

	private void HandleTick()
	{
		CheckThresholds();
		if (IsSpawnTime())
		{
			SpawnObstacles();
		}
		distanceTotal += SpawnTimerIncrease();
	}

	protected virtual void CheckThresholds()
	{
		// At most one stage is added per tick, and a stage waits for the one before it, so
		// thresholds should rise in order.
		if (spawnThresholds.Length > nextSpawnThreshold && spawnThresholds[nextSpawnThreshold] <= distanceTotal)
		{
			Debug.Log("Adding " + nextSpawnThreshold + ":" + distanceTotal + ":" + base.gameObject.name + ":" + spawnThresholds[nextSpawnThreshold]);
			// AddRange enumerates at once, so the filter uses the stage number from before the
			// increment.
			elementPool.AddRange(elementsAll.Where((MovingObject element) => element.spawnThreshold == nextSpawnThreshold));
			nextSpawnThreshold++;
		}
	}

	protected virtual void InitSpawnPositions()
	{
		spawnPositions = new Vector3[1] { MovingObjectManager.Instance.BaseFinishPosition };
	}

	protected virtual void MultiplyObjects()
	{
		List<GameObject> children = new List<GameObject>();
		// Children are listed first so that the clones added below are not cloned again; 2
		// children with a count of 3 end as 8.
		foreach (Transform child in base.transform)
		{
			children.Add(child.gameObject);
		}
		foreach (GameObject original in children)
		{
			for (int i = 0; i < additionalObjectsCount; i++)
			{
				Transform clone = ((GameObject)UnityEngine.Object.Instantiate(original)).transform;
				clone.parent = base.transform;
				clone.localPosition = Vector3.zero;
				clone.name = original.name + i;
			}
		}
	}

	protected virtual void InitMovingObjects()
	{
		MultiplyObjects();
		elementsAll = GetComponentsInChildren<MovingObject>();
		elementPool = elementsAll.Where((MovingObject element) => (element.spawnThreshold == initialSpawnThresholdValue)).ToList();
		foreach (MovingObject movingObject in elementsAll)
		{
			movingObject.gameObject.SetActiveRecursively(false);
		}
	}

	protected virtual bool IsSpawnTime()
	{
		// spawnIntervalCurrent starts at 0, so the first batch spawns on the first tick once the
		// distance reaches spawnStartDelay.
		if (spawnStartDelay <= distanceTotal)
		{
			if (spawnTimer >= spawnIntervalCurrent)
			{
				spawnTimer = 0f;
				// The next interval varies by up to spawnIntervalVariationExtent of spawnInterval
				// either way; 100 and 0.1 give 90 to 110.
				spawnIntervalCurrent = spawnInterval + UnityEngine.Random.Range(-spawnIntervalVariationExtent * spawnInterval, spawnIntervalVariationExtent * spawnInterval);
				return true;
			}
			spawnTimer += SpawnTimerIncrease();
			return false;
		}
		return false;
	}

	public void ResetTimer()
	{
		spawnTimer = 0f;
	}

	protected virtual float SpawnTimerIncrease()
	{
		// Distance gained this frame at the player's speed above obstacle speed. It is negative
		// when the player is slower, which winds the timer and distance back.
		return Time.deltaTime * (UserCar.Instance.CurrentSpeed - baseObtacleSpeed);
	}

	protected virtual void SpawnObstacles()
	{
		// Every element is picked before any launch, so the currentSpawn check stops one batch
		// from using an element twice. Slots left without a free element stay null, and
		// SpawnObstacle skips them.
		currentSpawn = new List<MovingObject>();
		spawnList = CreateSpawnPointList();
		for (int i = 0; i < spawnList.Count; i++)
		{
			currentSpawn.Add(GetRandomFreeElement());
		}
		for (int j = 0; j < spawnList.Count; j++)
		{
			SpawnObstacle(spawnList[j], currentSpawn[j]);
		}
	}

	protected virtual void SpawnObstacle(int lane, MovingObject element)
	{
		if (element != null)
		{
			Vector3 startPosition = CreateStartSpawnPosition(lane);
			MovingObjectManager.Instance.LaunchObject(baseObtacleSpeed, element.gameObject, obstacleColliderSize, startPosition, spawnPositions[lane], false);
		}
	}

	protected virtual Vector3 CreateStartSpawnPosition(int lane)
	{
		return MovingObjectManager.Instance.CreateStartPosition(spawnPositions[lane]);
	}

	protected MovingObject GetRandomFreeElement()
	{
		MovingObject[] freeElements = ((currentSpawn == null) ? elementPool.Where((MovingObject x) => !x.IsRunning).ToArray() : elementPool.Where((MovingObject x) => !x.IsRunning && !currentSpawn.Contains(x)).ToArray());
		if (freeElements.Length > 0)
		{
			return freeElements[UnityEngine.Random.Range(0, freeElements.Length)];
		}
		return null;
	}

	protected virtual List<int> CreateSpawnPointList()
	{
		List<int> freeLanes = Enumerable.Range(0, spawnPositions.Length).ToList();
		// The integer Range excludes its upper bound, so from 1 to lane count minus 1 lanes are
		// picked; with 3 lanes that is 1 or 2, and with one lane Range(1, 1) returns 1.
		int laneCount = UnityEngine.Random.Range(1, spawnPositions.Length);
		List<int> chosenLanes = new List<int>();
		while (laneCount-- > 0)
		{
			int lane = freeLanes[UnityEngine.Random.Range(0, freeLanes.Count)];
			chosenLanes.Add(lane);
			freeLanes.Remove(lane);
		}
		return chosenLanes;
	}
}
