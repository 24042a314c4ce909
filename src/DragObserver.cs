using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows each finger (or the mouse as finger 0), finds the ObserverCollider under it through the
/// camera, and raises TouchDown on press, BeginMove/EndMove while dragging and TouchUp on release.
/// Menu switches it off (enabled) while a menu slides, so no touch starts meanwhile.
/// </summary>
public class DragObserver : MonoBehaviour, IDragObserverHitTest
{
	private static DragObserver instance;

	/// <summary>
	/// The observer in the scene; null when the scene has none.
	/// </summary>
	public static DragObserver Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(DragObserver)) as DragObserver;
			}
			return instance;
		}
	}

	/// <summary>
	/// Camera the touches are cast through; Camera.main when not set.
	/// </summary>
	public Camera hitCamera;

	/// <summary>
	/// Pixels a finger must travel from where it went down before it counts as a drag.
	/// </summary>
	public float moveThreshold = 10f;

	private Dictionary<int, ObserverTouch> fingers = new Dictionary<int, ObserverTouch>();

	void Update()
	{
		List<int> seen = new List<int>();
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				seen.Add(touch.fingerId);
				bool down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				Track(touch.fingerId, new Vector3(touch.position.x, touch.position.y, 0), down);
			}
		}
		else
		{
			seen.Add(0);
			bool held = Input.GetMouseButton(0);
			// A press and release inside one frame still makes a tap.
			if (Input.GetMouseButtonDown(0) && !held)
			{
				Track(0, Input.mousePosition, true);
			}
			Track(0, Input.mousePosition, held);
		}
		// A finger that vanished from the input without an Ended phase is released too.
		foreach (ObserverTouch touch in new List<ObserverTouch>(fingers.Values))
		{
			if (!seen.Contains(touch.fingerId))
			{
				Release(touch);
			}
		}
	}

	private void Track(int fingerId, Vector3 position, bool down)
	{
		ObserverTouch touch;
		fingers.TryGetValue(fingerId, out touch);
		if (down && touch == null)
		{
			touch = new ObserverTouch(fingerId);
			touch.state = FingerState.FingerDown;
			touch.position = position;
			touch.startPosition = position;
			fingers[fingerId] = touch;
			Vector3 hitPosition = position;
			touch.collider = HitTest(ref hitPosition);
			if (touch.collider != null)
			{
				touch.collider.OnTouchDown(touch);
			}
		}
		else if (down)
		{
			touch.position = position;
			if (touch.state == FingerState.FingerDown && Vector3.Distance(position, touch.startPosition) > moveThreshold)
			{
				touch.state = FingerState.FingerMove;
				if (touch.collider != null)
				{
					touch.collider.OnBeginMove(touch);
				}
			}
		}
		else if (touch != null)
		{
			touch.position = position;
			Release(touch);
		}
	}

	private void Release(ObserverTouch touch)
	{
		fingers.Remove(touch.fingerId);
		bool moved = touch.state == FingerState.FingerMove;
		touch.state = FingerState.Ended;
		if (touch.collider == null)
		{
			return;
		}
		if (moved)
		{
			touch.collider.OnEndMove(touch);
		}
		touch.collider.OnTouchUp(touch);
	}

	/// <summary>
	/// Casts a ray from the camera through the screen position (pixels) against the layers the
	/// camera draws; returns the ObserverCollider of the nearest collider hit, or null when that
	/// collider has none. On a hit, position becomes the world point hit.
	/// </summary>
	public ObserverCollider HitTest(ref Vector3 position)
	{
		Camera cam = hitCamera != null ? hitCamera : Camera.main;
		if (cam == null)
		{
			return null;
		}
		RaycastHit hit;
		if (!Physics.Raycast(cam.ScreenPointToRay(position), out hit, cam.far, cam.cullingMask))
		{
			return null;
		}
		position = hit.point;
		return hit.collider.GetComponent<ObserverCollider>();
	}
}
