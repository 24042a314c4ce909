/*
 * Obstacle manager for objects with zero speed, which move only through the player's speed in
 * MovingObject's relative motion. It uses one lane whose finish lies roadEdgeSpawnDistance below
 * the base finish and whose start lies the same distance above the usual start. It can also fill
 * that path with pool elements at start-up.
 */
using UnityEngine;

public class FixedObstacleManager : ObstacleManager
{
	public bool populateWithElements;

	public float roadEdgeSpawnDistance = 100f;

	protected override void Init()
	{
		// Set before base.Init so that spawning and pre-population use the zero speed.
		baseObtacleSpeed = 0f;
		base.Init();
		if (populateWithElements)
		{
			PopulateWithElements();
		}
	}

	protected override void InitSpawnPositions()
	{
		spawnPositions = new Vector3[1]
		{
			MovingObjectManager.Instance.BaseFinishPosition - Vector3.up * roadEdgeSpawnDistance
		};
	}

	protected override Vector3 CreateStartSpawnPosition(int lane)
	{
		return base.CreateStartSpawnPosition(lane) + Vector3.up * roadEdgeSpawnDistance;
	}

	protected virtual void PopulateWithElements()
	{
		Vector3 top = CreateStartSpawnPosition(0);
		Vector3 finish = spawnPositions[0];
		Debug.Log(top + ":" + finish);
		top += Vector3.up * spawnStartDelay;
		// Places an element every spawnInterval downward from the raised top while the place is
		// still above the finish. Example: top 300, finish -200 and interval 100 give places at
		// 200, 100, 0 and -100.
		for (int i = 1; top.y - spawnInterval * i > finish.y; i++)
		{
			MovingObject randomFreeElement = GetRandomFreeElement();
			Vector3 startPosition = top - Vector3.up * spawnInterval * i;
			Debug.Log(randomFreeElement == null);
			// A place is left empty when the pool has no free element.
			if (randomFreeElement != null)
			{
				MovingObjectManager.Instance.LaunchObject(baseObtacleSpeed, randomFreeElement.gameObject, obstacleColliderSize, startPosition, spawnPositions[0], false);
			}
		}
	}
}
