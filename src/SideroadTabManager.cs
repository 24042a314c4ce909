/*
 * Spawns text signs on both roadsides each time the points cross another multiple of
 * pointThreshold, and writes that milestone on each sign.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class SideroadTabManager : RoadsideObjectManager
{
	public int pointThreshold = 1000;
	private int counter = 1;

	protected override bool IsSpawnTime ()
	{
		// Uses integer division: with threshold 1000, counter 1 fires once for Points 1000–1999,
		// then counter 2 waits for 2000–2999.
		if (LevelManager.Instance.Points / pointThreshold == counter) {
			counter++;
			RoadsideObjectManager.Instance.ResetTimer ();
			return true;
		} else {
			return false;
		}
	}

	protected override void SpawnObstacles ()
	{
		base.SpawnObstacles ();
		Debug.Log ("SPAWN OBSTACLES " + spawnList.Count);
	}

	protected override List<int> CreateSpawnPointList ()
	{
		Debug.Log (Enumerable.Range (0, spawnPositions.Length).ToList ().Count);
		return Enumerable.Range (0, spawnPositions.Length).ToList ();
	}

	protected override void SpawnObstacle (int positionIndex, MovingObject element)
	{
		// Null when the pool has no free sign: nothing is launched.
		if (element == null) {
			return;
		}
		Debug.Log (element.name + " " + ((counter - 1) * pointThreshold).ToString ());
		// The pool must hold TextTab objects; any other element makes this cast throw.
		TextTab textTab = (TextTab)element;
		textTab.Text = ((counter - 1) * pointThreshold).ToString ();

		base.SpawnObstacle (positionIndex, element);
	}
}
