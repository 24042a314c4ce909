/*
 * Spawns powerups in one random lane chosen from spawnPointCount evenly spaced points across the
 * road, and skips base initialization while the weapon has infinite bullets.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerupObstacleManager : ObstacleManager
{
	public int spawnPointCount = 3;

	protected override void Init ()
	{
		if (!Weapon.Instance.InfiniteBullets) {
			base.Init ();
		}
	}

	protected override void InitSpawnPositions ()
	{
		Vector3 point = MovingObjectManager.Instance.BaseFinishPosition;
		spawnPositions = new Vector3[spawnPointCount];
		float roadWidth = Road.Instance.ExtentMax * 2;
		float positionOffset = roadWidth / (spawnPositions.Length * 2);

		for (int i = 0; i < spawnPositions.Length; i++) {
			Vector3 newPoint = point;
			// With ExtentMax 24 and 3 points, the offset is 48 / 6 = 8, giving x = -16, 0 and 16,
			// the centres of three equal strips.
			newPoint.x = -Road.Instance.ExtentMax + positionOffset * (1 + i * 2);
			spawnPositions [i] = newPoint;
		}
	}

	protected override List<int> CreateSpawnPointList ()
	{
		List<int> chosenLanes = new List<int> ();

		chosenLanes.Add (Random.Range (0, spawnPositions.Length));

		return chosenLanes;
	}
}
