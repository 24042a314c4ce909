/*
 * Base for components that slide their transform from start's local position to finish's over
 * animationTime seconds using Animate. Subclasses decide in SetUpTrigger when Move runs.
 */
using UnityEngine;

public abstract class HorizontalMovement : MonoBehaviour
{
	private static int animationID = 1000;

	private int localAnimationID;

	public Transform start;

	public Transform finish;

	public float animationTime = 5f;

	protected abstract void SetUpTrigger();

	private void Start()
	{
		// Each instance takes its own id from the shared counter, which starts at 1000.
		localAnimationID = animationID++;
		SetUpTrigger();
	}

	public void Move()
	{
		if (start != null && finish != null)
		{
			base.transform.localPosition = start.localPosition;
			Animate.Instance.MoveTo(localAnimationID, base.transform, finish.localPosition, 1f / animationTime);
		}
	}
}
