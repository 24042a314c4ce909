using UnityEngine;

/// <summary>
/// Marks a collider as touchable: DragObserver finds it under a finger and raises its events.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;
	public event ObserverColliderTouchEventHandler BeginMove;
	public event ObserverColliderTouchEventHandler EndMove;

	/// <summary>
	/// A finger went down on this collider.
	/// </summary>
	public void OnTouchDown(ObserverTouch touch)
	{
		if (TouchDown != null)
		{
			TouchDown(touch);
		}
	}

	/// <summary>
	/// The finger that went down here was lifted, wherever it is now.
	/// </summary>
	public void OnTouchUp(ObserverTouch touch)
	{
		if (TouchUp != null)
		{
			TouchUp(touch);
		}
	}

	/// <summary>
	/// The finger that went down here started to drag.
	/// </summary>
	public void OnBeginMove(ObserverTouch touch)
	{
		if (BeginMove != null)
		{
			BeginMove(touch);
		}
	}

	/// <summary>
	/// The drag of the finger that went down here ended.
	/// </summary>
	public void OnEndMove(ObserverTouch touch)
	{
		if (EndMove != null)
		{
			EndMove(touch);
		}
	}
}
