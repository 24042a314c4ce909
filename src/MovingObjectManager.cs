/*
 * Launches GameObjects as running MovingObjects on given paths. It can first add a capsule
 * collider and a rigidbody without gravity, locked to the x-y plane. It also supplies base start
 * and finish heights at the top and bottom of the road, and derives start points by narrowing a
 * finish x to the road's far width. The base positions are computed lazily, with a zero vector
 * read as not yet set.
 */
using UnityEngine;

public class MovingObjectManager : MonoBehaviour
{
	private Vector3 baseStartPosition = Vector3.zero;

	private Vector3 baseFinishPosition = Vector3.zero;

	private static MovingObjectManager instance;

	public static MovingObjectManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(MovingObjectManager)) as MovingObjectManager;
			}
			return instance;
		}
	}

	public Vector3 BaseStartPosition
	{
		get
		{
			if (baseStartPosition == Vector3.zero)
			{
				InitBasePositions();
			}
			return baseStartPosition;
		}
	}

	public Vector3 BaseFinishPosition
	{
		get
		{
			if (baseFinishPosition == Vector3.zero)
			{
				InitBasePositions();
			}
			return baseFinishPosition;
		}
	}

	private void Start()
	{
		if (baseFinishPosition == Vector3.zero || baseStartPosition == Vector3.zero)
		{
			InitBasePositions();
		}
	}

	private void Update()
	{
	}

	private void InitBasePositions()
	{
		// Only y is set, so the start lies half a road height above the origin and the finish half
		// a road height below it.
		baseStartPosition.y = Road.Instance.Height / 2f;
		baseFinishPosition.y = -Road.Instance.Height / 2f;
	}

	public void LaunchObjectAtRandom(float speed, GameObject gameObject, Vector3 size)
	{
		Vector3 finish = CreateRandomFinishPosition();
		LaunchObject(speed, gameObject, size, CreateStartPosition(finish), finish);
	}

	public void LaunchObject(float speed, GameObject gameObject, Vector3 size, Vector3 startPosition, Vector3 finishPosition)
	{
		LaunchObject(speed, gameObject, size, startPosition, finishPosition, true);
	}

	public void LaunchObject(float speed, GameObject gameObject, Vector3 size, Vector3 startPosition, Vector3 finishPosition, bool setupPhysics)
	{
		if (setupPhysics)
		{
			SetupPhysics(gameObject, size);
		}
		SetupMovingObject(gameObject, speed, startPosition, finishPosition);
	}

	private void SetupPhysics(GameObject gameObject, Vector3 size)
	{
		if (gameObject.collider == null)
		{
			gameObject.AddComponent<CapsuleCollider>();
		}
		if (gameObject.rigidbody == null)
		{
			gameObject.AddComponent<Rigidbody>();
		}
		// Locks z movement and all rotation and removes gravity and drag, so only the velocities
		// set by MovingObjectPhysics move the object.
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		gameObject.rigidbody.useGravity = false;
		gameObject.rigidbody.drag = 0f;
		if (gameObject.collider is CapsuleCollider)
		{
			((CapsuleCollider)gameObject.collider).radius = size.x;
			((CapsuleCollider)gameObject.collider).height = size.y;
		}
	}

	private void SetupMovingObject(GameObject gameObject, float speed, Vector3 startPosition, Vector3 finishPosition)
	{
		MovingObject movingObject = gameObject.GetComponent<MovingObject>();
		if (movingObject == null)
		{
			movingObject = gameObject.AddComponent<MovingObject>();
		}
		movingObject.Begin(startPosition, finishPosition, speed);
	}

	public Vector3 CreateStartPosition(Vector3 finish)
	{
		// Scales the finish x by the top-to-bottom width ratio, so paths converge toward the top.
		// Example: ExtentMin 4, ExtentMax 10 and finish x 7.5 give a start x of 3. It reads the
		// field directly, so the base positions must already be set.
		return baseStartPosition + Vector3.right * finish.x * (Road.Instance.ExtentMin / Road.Instance.ExtentMax);
	}

	private Vector3 CreateRandomFinishPosition()
	{
		float x = UnityEngine.Random.Range(-Road.Instance.ExtentMax, Road.Instance.ExtentMax);
		return baseFinishPosition + Vector3.right * x;
	}
}
