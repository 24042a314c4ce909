/*
 * Drives a pooled object along a straight path down the road. It moves relative to the player's
 * car speed and can optionally shrink toward the top of the road for perspective. Begin activates
 * and places the object and raises StartRunning. Each update moves it, scales it and checks
 * whether it has covered the path length; End then deactivates and resets it and raises
 * StopRunning, which frees it for reuse. ChangePath replaces the path mid-run and marks a lane
 * change until End.
 */
using System;
using UnityEngine;

public class MovingObject : StoringMonoBehaviour
{
	/// <summary>
	/// Extra sideways speed, shared by all objects, that MovingObjectPhysics adds during a lane
	/// change.
	/// </summary>
	public static float objectSpeedX = 10f;

	public bool scaleObject;

	/// <summary>
	/// Stage at which ObstacleManager adds this object to its pool; -1 means it is in the pool from
	/// the start.
	/// </summary>
	public int spawnThreshold = -1;

	protected Transform model;

	protected Vector3 movementDirection;

	protected float totalMoveDistance;

	protected float roadScaleRatio;

	protected float baseSpeed;

	protected bool pathChanged;

	protected Vector3 originalScale;

	protected Vector3 roadBottomPosition;

	protected float velocityMultiplier = 1f;

	protected float scaleMultiplier = 1f;

	/// <summary>
	/// Share of the speed factor that follows the perspective scale; the remaining 0.1125 stays
	/// constant.
	/// </summary>
	protected float cameraSpeedRatio = 0.8875f;

	public float Speed { get; protected set; }

	public bool IsRunning { get; private set; }

	public Vector3 MovementDirection
	{
		get
		{
			return movementDirection;
		}
	}

	public Transform Model
	{
		get
		{
			return model;
		}
	}

	public float DistanceProgress { get; private set; }

	protected Vector3 StartPosition { get; set; }

	protected Vector3 FinishPosition { get; set; }

	public bool IsChangingLane
	{
		get
		{
			return pathChanged;
		}
	}

	public event Action StartRunning;

	public event Action StopRunning;

	protected override void Awake()
	{
		base.Awake();
		if (base.transform.childCount > 0)
		{
			model = base.transform.GetChild(0);
			// The scale is stored only when a model child exists, and End restores it only in that
			// case.
			originalScale = base.transform.localScale;
		}
	}

	protected virtual void Start()
	{
		roadBottomPosition = Road.Instance.transform.position;
		roadBottomPosition.y -= Road.Instance.Height / 2f;
	}

	protected virtual void Update()
	{
		UpdateObject();
	}

	protected virtual void UpdateObject()
	{
		if (IsRunning)
		{
			MoveObject();
			ScaleObject();
			CheckStopCondition();
		}
	}

	public virtual void Begin(Vector3 start, Vector3 finish, float speed)
	{
		base.gameObject.SetActiveRecursively(true);
		StartPosition = start;
		FinishPosition = finish;
		base.transform.position = StartPosition;
		movementDirection = (FinishPosition - StartPosition).normalized;
		totalMoveDistance = Vector3.Distance(StartPosition, FinishPosition);
		// Ratio of the far (top) road width to the near width, which is the smallest scale factor
		// ScaleObject applies.
		roadScaleRatio = Road.Instance.ExtentMin / Road.Instance.ExtentMax;
		baseSpeed = speed;
		Speed = baseSpeed;
		IsRunning = true;
		OnStartRunning();
	}

	public virtual void End()
	{
		IsRunning = false;
		base.transform.localPosition = Vector3.zero;
		if (model != null)
		{
			base.transform.localScale = originalScale;
		}
		pathChanged = false;
		base.gameObject.SetActiveRecursively(false);
		OnStopRunning();
	}

	public virtual void ChangePath(Vector3 start, Vector3 finish)
	{
		pathChanged = true;
		StartPosition = start;
		FinishPosition = finish;
		totalMoveDistance = Vector3.Distance(StartPosition, FinishPosition);
	}

	protected virtual void MoveObject()
	{
		movementDirection = CalculateDirection();
		ApplyMovement(movementDirection);
	}

	protected virtual Vector3 CalculateDirection()
	{
		float relativeSpeed = Speed - UserCar.Instance.CurrentSpeed;
		if (relativeSpeed > 0f)
		{
			// ApplyMovement subtracts this direction scaled by the relative speed, so each branch
			// moves the object toward a target. When the object outruns the player, the target is
			// a point ten road heights beyond the start. Otherwise the target is the finish.
			return (base.transform.position - (StartPosition + (StartPosition - FinishPosition).normalized * Road.Instance.Height * 10f)).normalized;
		}
		return (FinishPosition - base.transform.position).normalized;
	}

	protected virtual void ApplyMovement(Vector3 movementDirection)
	{
		float relativeSpeed = Speed - UserCar.Instance.CurrentSpeed;
		if (scaleObject)
		{
			// Example: a scale multiplier of 0.5 gives 0.5 × 0.8875 + 0.1125 = 0.55, so an object
			// halfway up moves at 55% of the relative speed.
			relativeSpeed *= scaleMultiplier * cameraSpeedRatio + (1f - cameraSpeedRatio);
		}
		base.transform.position -= movementDirection * Time.deltaTime * relativeSpeed;
	}

	protected virtual void ScaleObject()
	{
		if (scaleObject && model != null)
		{
			float distanceToFinish = Mathf.Abs(FinishPosition.y - base.transform.position.y);
			// The multiplier is 1 at the finish and falls to 0 one road height above it; at 0.25
			// of the height it is 0.75. The scale then runs linearly from roadScaleRatio up to
			// full size.
			scaleMultiplier = Mathf.Abs(Road.Instance.Height - distanceToFinish) / Road.Instance.Height;
			base.transform.localScale = originalScale * (scaleMultiplier * (1f - roadScaleRatio) + roadScaleRatio);
		}
	}

	private void CheckStopCondition()
	{
		// Progress is the straight distance from StartPosition, so it does not depend on the
		// direction of travel.
		float distanceTravelled = Vector3.Distance(base.transform.position, StartPosition);
		DistanceProgress = distanceTravelled / totalMoveDistance;
		if (distanceTravelled >= totalMoveDistance)
		{
			End();
		}
	}

	private void OnStartRunning()
	{
		if (this.StartRunning != null)
		{
			this.StartRunning();
		}
	}

	private void OnStopRunning()
	{
		if (this.StopRunning != null)
		{
			this.StopRunning();
		}
	}
}
