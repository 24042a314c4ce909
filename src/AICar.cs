/*
 * A pooled AI traffic car drives a straight lane path under physics and slows to match a slower
 * car ahead in its lane. On passing a lane-change trigger it may move to a free neighbouring lane.
 * When it explodes it plays the explosion and then returns itself to the pool. AICarManager spawns
 * it, gives it the list of cars launched in the same batch through SetChangeLaneData, and builds
 * the new path for any lane move; the lane check compares against that batch list. Explode raises
 * CarExploded at once, but the model, collider and hit points are restored only after the
 * explosion finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AICar : MovingObjectPhysics
{
	/// <summary>
	/// Raised with the exploding car before its explosion animation starts.
	/// </summary>
	public event Action<AICar> CarExploded;

	private List<MovingObject> otherCars;

	/// <summary>
	/// Lanes of the cars in the same spawn batch, rebuilt on every lane check.
	/// </summary>
	private List<int> spawnList;

	public int CurrentHitPoints { get; set; }

	public int OriginalLane { get; private set; }

	public int LocalLane { get; private set; }

	public int healthDamage = 1;

	/// <summary>
	/// Probability, from 0 to 1, that a lane-change trigger leads to a lane-change attempt; 0.5
	/// means about half of the triggers.
	/// </summary>
	private float changeLaneChance = 0.5f;

	public int hitPoints = 5;

	private Explosion explosion;

	private exSprite modelSprite;

	private Color color = Color.white;

	protected override void Awake()
	{
		base.Awake();
		modelSprite = GetComponentInChildren<exSprite>();
		model = modelSprite.transform;
		explosion = GetComponentInChildren<Explosion>();
		CurrentHitPoints = hitPoints;
	}

	protected override void Start()
	{
		base.Start();
	}

	protected void OnTriggerEnter(Collider collider)
	{
		// With lane switching off the car keeps its lane, and has no spawn batch to check lanes against.
		if (collider.tag == "LaneChange" && IsRunning && AICarManager.Instance.enableLaneSwitching)
		{
			CheckLaneChange();
		}
	}

	protected void OnTriggerStay(Collider collider)
	{
		if (collider.name == "collisionTrigger" && IsRunning)
		{
			AICar carAhead = collider.transform.parent.GetComponent<AICar>();
			// Only a car higher up the road (greater y) and slower than this one counts. The
			// OriginalLane test means a car that is still leaving a lane also yields to cars in
			// that lane.
			if (carAhead.transform.position.y > base.transform.position.y && carAhead.Speed < base.Speed && (carAhead.LocalLane == LocalLane || OriginalLane == carAhead.LocalLane))
			{
				base.Speed = carAhead.Speed;
			}
		}
	}

	public override void Begin(Vector3 start, Vector3 finish, float speed)
	{
		base.Begin(start, finish, speed);
		// The collider is switched on for every launch, since Explode switches the capsule
		// collider off.
		GetComponent<Collider>().enabled = true;
	}

	public void Explode()
	{
		// The IsPlaying guard makes a second Explode do nothing while an explosion runs, so
		// CarExploded is raised once per explosion.
		if (!explosion.IsPlaying)
		{
			Model.gameObject.SetActiveRecursively(false);
			capsuleCollider.enabled = false;
			OnCarExploded();
			StartCoroutine("ExplodeAndEnd");
		}
	}

	/// <summary>
	/// Waits one frame at a time until the explosion ends, then returns the car to the pool with
	/// End. It then restores model visibility, collider and hit points for the car's next spawn.
	/// </summary>
	private IEnumerator ExplodeAndEnd()
	{
		explosion.Explode();
		while (explosion.IsPlaying)
		{
			yield return 0;
		}
		End();
		Model.gameObject.SetActiveRecursively(true);
		capsuleCollider.enabled = true;
		CurrentHitPoints = hitPoints;
	}

	/// <summary>
	/// Called at each spawn: the spawn lane is both LocalLane and OriginalLane, so no lane of the
	/// car's previous pooled use is kept.
	/// </summary>
	public void SetChangeLaneData(List<MovingObject> spawnElements, int localLane)
	{
		OriginalLane = localLane;
		LocalLane = localLane;
		otherCars = spawnElements;
	}

	private void CheckLaneChange()
	{
		if (UnityEngine.Random.Range(0f, 1f) < changeLaneChance)
		{
			int targetLane = GetValidTargetLane();
			if (LocalLane != targetLane)
			{
				// The lane left becomes OriginalLane, which OnTriggerStay still treats as this car's
				// lane for slowing down.
				OriginalLane = LocalLane;
				LocalLane = targetLane;
				Vector3[] path = AICarManager.Instance.CreatePath(targetLane, this);
				ChangePath(path[0], path[1]);
			}
		}
	}

	private void CreateSpawnList()
	{
		spawnList = new List<int>();
		foreach (MovingObject otherCar in otherCars)
		{
			AICar aiCar = (AICar)otherCar;
			if (aiCar != null)
			{
				spawnList.Add(aiCar.LocalLane);
			}
		}
	}

	private int GetValidTargetLane()
	{
		CreateSpawnList();
		// Range(0, 2) returns 0 or 1, and 1 maps to -1, so each side is picked with even odds. If
		// the picked lane is taken or off the road, the other side is tried, and returning
		// LocalLane means the car stays put. Example: in lane 1 of 3 with lane 2 taken, a +1 pick
		// falls back to lane 0.
		int laneStep = ((UnityEngine.Random.Range(0, 2) % 2 != 1) ? 1 : (-1));
		if (!IsLaneEmpty(LocalLane + laneStep))
		{
			laneStep = -laneStep;
			if (!IsLaneEmpty(LocalLane + laneStep))
			{
				return LocalLane;
			}
		}
		return LocalLane + laneStep;
	}

	private bool IsLaneEmpty(int targetLane)
	{
		// A lane is free when no car of the spawn batch is in it and its index lies from 0 to the
		// lane count minus 1.
		return !spawnList.Contains(targetLane) && targetLane < AICarManager.Instance.LanePositions.Length && targetLane >= 0;
	}

	public void ChangeColor()
	{
		// Random opaque tint; it is applied only if a sprite was found in Awake.
		color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 1f);
		if (modelSprite != null)
		{
			modelSprite.color = color;
		}
	}

	private void OnCarExploded()
	{
		if (this.CarExploded != null)
		{
			this.CarExploded(this);
		}
	}
}
