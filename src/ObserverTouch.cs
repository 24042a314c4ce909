using UnityEngine;

/// <summary>
/// One finger (or the mouse, as finger 0) followed by DragObserver from press to release.
/// </summary>
public class ObserverTouch
{
	/// <summary>
	/// The input's finger id; the mouse is 0.
	/// </summary>
	public int fingerId;

	/// <summary>
	/// FingerDown after the press, FingerMove once it has moved, Ended after the release.
	/// </summary>
	public FingerState state;

	/// <summary>
	/// Screen position, in pixels from the bottom-left corner.
	/// </summary>
	public Vector3 position;

	/// <summary>
	/// Screen position where the finger went down.
	/// </summary>
	public Vector3 startPosition;

	/// <summary>
	/// The collider that was under the finger when it went down; it gets every event of this touch.
	/// </summary>
	public ObserverCollider collider;

	public ObserverTouch(int fingerId)
	{
		this.fingerId = fingerId;
		state = FingerState.Idle;
	}
}
