using UnityEngine;

/// <summary>
/// One floating ad bubble, owned and moved by BubblesManager. It grows in when shown, drifts at a
/// constant speed, can be dragged, and shows the custom ad prepared for its tag when tapped. It shrinks
/// away when hidden and then raises EndOfbubbleEvent, so the manager can destroy it.
/// </summary>
public class BubbleAd : MonoBehaviour
{
	/// <summary>
	/// Scale a bubble starts growing from and shrinks back to.
	/// </summary>
	public static Vector3 scaleSmall = new Vector3(0.1f, 0.1f, 0.1f);

	/// <summary>
	/// Raised once the bubble has shrunk away after HideBubble.
	/// </summary>
	public event BubbleAction EndOfbubbleEvent;

	/// <summary>
	/// The ad's icon inside the bubble; it sways against the bubble's motion.
	/// </summary>
	public Transform icon;

	/// <summary>
	/// Starting speed range, in world units per second.
	/// </summary>
	public float minSpeed = 0.2f;
	public float maxSpeed = 0.4f;

	/// <summary>
	/// Seconds to grow in or shrink away.
	/// </summary>
	public float scaleTime = 0.5f;

	/// <summary>
	/// How far, in the bubble's local units, the icon sways at full speed.
	/// </summary>
	public float iconSway = 0.1f;

	private string adTag;
	private float speed;
	private Vector3 direction;
	private Vector3 lastPosition;
	/// <summary>
	/// Direction of the finger's last move while it held the bubble.
	/// </summary>
	private Vector3 dragDirection;
	private Vector3 fullScale;
	/// <summary>
	/// Progress of the grow (from 0 to 1) or the shrink (from 1 to 0) animation.
	/// </summary>
	private float scaleProgress;
	private bool growing;
	private bool hiding;

	/// <summary>
	/// Whether the finger holds the bubble; a held bubble follows the finger instead of moving.
	/// </summary>
	public bool IsFollow { get; set; }

	/// <summary>
	/// Set by the manager when the bubble is held against a wall this frame; cleared by Move.
	/// </summary>
	public bool HaveWallCollision { get; set; }

	public float Speed
	{
		get { return speed; }
	}

	public Vector3 Direction
	{
		get { return direction; }
	}

	/// <summary>
	/// Keeps the bubble's ad tag and full size, and sends it off in a random direction.
	/// </summary>
	public void Init(string tag)
	{
		adTag = tag;
		fullScale = transform.localScale;
		speed = Random.Range(minSpeed, maxSpeed);
		double angle = Random.Range(0f, 2f * (float)System.Math.PI);
		direction = new Vector3((float)System.Math.Cos(angle), (float)System.Math.Sin(angle), 0f);
		lastPosition = transform.position;
	}

	/// <summary>
	/// Grows the bubble from its current scale to its full size.
	/// </summary>
	public void ShowBubble()
	{
		hiding = false;
		growing = true;
		scaleProgress = 0f;
	}

	/// <summary>
	/// Shrinks the bubble away from its current size; EndOfbubbleEvent follows when it is gone.
	/// </summary>
	public void HideBubble()
	{
		growing = false;
		hiding = true;
	}

	public bool IsBubbleMoving()
	{
		return speed > 0f;
	}

	/// <summary>
	/// One frame's step along the direction, unless the finger holds the bubble.
	/// </summary>
	public void Move()
	{
		HaveWallCollision = false;
		if (IsFollow)
		{
			return;
		}
		transform.position = transform.position + direction * speed * Time.deltaTime;
	}

	/// <summary>
	/// Places the icon behind the bubble's centre by how fast the bubble moved this frame.
	/// </summary>
	public void MoveIcon()
	{
		if (icon == null)
		{
			return;
		}
		Vector3 step = transform.position - lastPosition;
		step.z = 0f;
		float sway = 0f;
		if (Time.deltaTime > 0f)
		{
			sway = Mathf.Clamp01(step.magnitude / Time.deltaTime / maxSpeed) * iconSway;
		}
		Vector3 iconPosition = step.normalized * -sway;
		iconPosition.z = icon.localPosition.z;
		icon.localPosition = iconPosition;
	}

	public void SaveLastPosition()
	{
		lastPosition = transform.position;
	}

	/// <summary>
	/// Reverses the direction on each axis whose sign is -1 (the wall the bubble hit).
	/// </summary>
	public void Bounce(Vector2 axisSigns)
	{
		direction.x *= axisSigns.x;
		direction.y *= axisSigns.y;
	}

	/// <summary>
	/// Sends the bubble off at a new speed and direction after a hit or a shake.
	/// </summary>
	public void BubbleBounce(float newSpeed, Vector3 newDirection)
	{
		speed = newSpeed;
		newDirection.z = 0f;
		direction = newDirection.normalized;
	}

	/// <summary>
	/// Moves the held bubble to the finger, keeping its own depth.
	/// </summary>
	public void Follow(Vector3 worldPos)
	{
		worldPos.z = transform.position.z;
		if (worldPos != transform.position)
		{
			dragDirection = (worldPos - transform.position).normalized;
		}
		transform.position = worldPos;
	}

	/// <summary>
	/// After a drag the bubble goes on, at its own speed, in the direction it was last dragged.
	/// </summary>
	public void ContinueMoving()
	{
		if (dragDirection != Vector3.zero)
		{
			direction = dragDirection;
		}
	}

	/// <summary>
	/// Shows the custom ad prepared for this bubble's tag and then lets the bubble go.
	/// </summary>
	public void ClickBubble()
	{
		ICustomAdsProvider provider = ValvitixBanner.Instance.bubbleManager.chartboost;
		if (provider != null && provider.ShowCustomAd(adTag))
		{
			HideBubble();
		}
		else
		{
			Logger.Log("No custom ad prepared for bubble " + adTag);
		}
	}

	private void Update()
	{
		if (growing)
		{
			scaleProgress = Mathf.Clamp01(scaleProgress + Time.deltaTime / scaleTime);
			transform.localScale = Vector3.Lerp(scaleSmall, fullScale, scaleProgress);
			growing = scaleProgress < 1f;
		}
		else if (hiding)
		{
			scaleProgress = Mathf.Clamp01(scaleProgress - Time.deltaTime / scaleTime);
			transform.localScale = Vector3.Lerp(scaleSmall, fullScale, scaleProgress);
			if (scaleProgress <= 0f)
			{
				hiding = false;
				if (EndOfbubbleEvent != null)
				{
					EndOfbubbleEvent(this);
				}
			}
		}
	}
}
