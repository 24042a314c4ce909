/*
 * Spawns AI cars into evenly spaced lanes across the road, using the tick-driven spawn timing and
 * element pool from ObstacleManager. Lane centres are derived from the road width. Each car's path
 * runs from a start near the top edge of the visible road down past its lane centre, and its speed
 * varies randomly around the base speed. Multi-lane batches are enabled once the level reports
 * START. With lane switching on, each car receives its batch so it can avoid the lanes its batch
 * mates occupy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AICarManager : ObstacleManager
{
	private static AICarManager instance;

	public bool enableLaneSwitching;

	public bool enableMultilaneSpawns;

	private Vector3 edge;

	public float multiLaneProbability = 0.5f;

	/// <summary>
	/// Fractional spread of launch speed: 0.15 with a base of 35 gives speeds from 29.75 to 40.25.
	/// </summary>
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

	private void FindEdge()
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height, 0f));
		RaycastHit hitInfo;
		// The ray passes through the top centre of the screen. If it hits the road model, that
		// point becomes the edge and the road collider is switched off; otherwise the top-right
		// screen corner is projected at the camera-to-road distance.
		if (Physics.Raycast(ray, out hitInfo, 1000f) && hitInfo.collider.name == "RoadModel")
		{
			edge = hitInfo.point;
			hitInfo.collider.enabled = false;
		}
		else
		{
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

	protected override void InitSpawnPositions()
	{
		Vector3 baseFinishPosition = MovingObjectManager.Instance.BaseFinishPosition;
		spawnPositions = new Vector3[Road.Instance.LaneNumber];
		float roadWidth = Road.Instance.ExtentMax * 2f;
		// Example: ExtentMax 10 with 4 lanes gives a road 20 wide and half a lane of 2.5, so the
		// lane centres are -7.5, -2.5, 2.5 and 7.5.
		float halfLaneWidth = roadWidth / (spawnPositions.Length * 2);
		for (int i = 0; i < spawnPositions.Length; i++)
		{
			Vector3 laneCentre = baseFinishPosition;
			laneCentre.x = -Road.Instance.ExtentMax + halfLaneWidth * (1 + i * 2);
			spawnPositions[i] = laneCentre;
		}
	}

	protected override void SpawnObstacle(int positionIndex, MovingObject element)
	{
		if (element != null)
		{
			AICar aiCar = (AICar)element;
			if (enableLaneSwitching)
			{
				aiCar.SetChangeLaneData(currentSpawn, positionIndex);
			}
			Vector3[] path = CreatePath(positionIndex, aiCar);
			MovingObjectManager.Instance.LaunchObject(baseObtacleSpeed + UnityEngine.Random.Range(-baseObtacleSpeed * speedVariation, baseObtacleSpeed * speedVariation), element.gameObject, obstacleColliderSize, path[0], path[1], false);
		}
	}

	public Vector3[] CreatePath(int positionIndex, AICar aiCar)
	{
		Vector3 finish = spawnPositions[positionIndex];
		Vector3 start = MovingObjectManager.Instance.CreateStartPosition(finish);
		// A zero edge counts as not found, and the start then keeps the height supplied by
		// MovingObjectManager.
		if (edge != default(Vector3))
		{
			start.y = edge.y;
		}
		// The start is pushed back beyond the path by half the sprite's height. The finish is
		// pushed past the lane end by the sprite height times a quarter of the road height.
		start += (start - finish).normalized * aiCar.Model.renderer.bounds.extents.y;
		finish += (finish - start).normalized * aiCar.Model.renderer.bounds.size.y * Road.Instance.Height / 4f;
		return new Vector3[2] { start, finish };
	}

	protected override List<int> CreateSpawnPointList()
	{
		int laneCount = 1;
		// A multi-lane batch fills every lane but one, so one lane always stays open; with 3
		// lanes, 2 are picked. Lanes are drawn without repeats from the shrinking free list.
		if (enableMultilaneSpawns && UnityEngine.Random.Range(0f, 1f) < multiLaneProbability)
		{
			laneCount = spawnPositions.Length - 1;
		}
		List<int> freeLanes = Enumerable.Range(0, spawnPositions.Length).ToList();
		List<int> chosenLanes = new List<int>();
		while (laneCount-- > 0)
		{
			int lane = freeLanes[UnityEngine.Random.Range(0, freeLanes.Count)];
			chosenLanes.Add(lane);
			freeLanes.Remove(lane);
		}
		return chosenLanes;
	}

	private void HandleLevelManagerInstanceLevelStateChange(LevelManager.LevelState state)
	{
		// Multi-lane batches start with the level and are never switched off here.
		if (state == LevelManager.LevelState.START)
		{
			enableMultilaneSpawns = true;
		}
	}
}
