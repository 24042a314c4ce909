/*
 * Variant of MovingObject that moves through its rigidbody, so collisions and triggers take
 * effect. The movement step runs in FixedUpdate, and ApplyMovement sets the rigidbody velocity
 * instead of shifting the transform. The capsule collider's size is read in Awake and its radius
 * is restored on End.
 */
using UnityEngine;

public class MovingObjectPhysics : MovingObject
{
	protected Vector2 originalColliderSize;

	private Vector3 velocity;

	public CapsuleCollider capsuleCollider;

	protected override void Awake()
	{
		base.Awake();
		capsuleCollider = GetComponent<CapsuleCollider>();
		originalColliderSize = new Vector2(capsuleCollider.radius, capsuleCollider.height);
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
	}

	protected virtual void FixedUpdate()
	{
		UpdateObject();
	}

	public override void Begin(Vector3 start, Vector3 finish, float speed)
	{
		base.Begin(start, finish, speed);
	}

	public override void End()
	{
		base.End();
		capsuleCollider.radius = originalColliderSize.x;
	}

	protected override void ApplyMovement(Vector3 movementDirection)
	{
		float relativeSpeed = Speed - UserCar.Instance.CurrentSpeed;
		if (scaleObject)
		{
			relativeSpeed *= scaleMultiplier * cameraSpeedRatio + (1f - cameraSpeedRatio);
		}
		velocity.y = -movementDirection.y * relativeSpeed;
		velocity.x = -movementDirection.x * relativeSpeed;
		if (pathChanged)
		{
			// During a lane change, objectSpeedX is added in the sign of the current sideways
			// speed. Mathf.Sign(0) is 1, so at zero sideways speed the extra goes to positive x.
			velocity.x += Mathf.Sign(velocity.x) * MovingObject.objectSpeedX;
		}
		// The velocity is assigned only when it differs from the current one.
		if (rigidbody.velocity != velocity)
		{
			rigidbody.velocity = velocity;
		}
	}

	protected override void ScaleObject()
	{
		base.ScaleObject();
	}
}
