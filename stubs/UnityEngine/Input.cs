// Stand-in for the Unity engine (UnityEngine): Input (mouse, touches, acceleration) fed by the host, plus Touch and TouchPhase.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The input state of the current frame. The host sets it between frames with HostMouse, HostTouches and
	/// HostAcceleration; positions are pixels from the bottom-left corner, as Unity reports them. A button press or
	/// release shows in GetMouseButtonDown/Up for one frame; a touch that Began or Moved is Stationary after one
	/// frame, and one that Ended or was Canceled is gone after one frame.
	/// </summary>
	public static class Input
	{
		private static Vector3 mouse;
		private static bool held;
		private static bool pressPending;
		private static bool releasePending;
		private static bool pressedThisFrame;
		private static bool releasedThisFrame;
		private static readonly List<Touch> current = new List<Touch>();
		private static Vector3 tilt;

		/// <summary>The mouse position in pixels, bottom-left origin.</summary>
		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		/// <summary>True while the button (0 = left) is held.</summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		/// <summary>True in the frame the button (0 = left) was pressed.</summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && pressedThisFrame;
		}

		/// <summary>True in the frame the button (0 = left) was released.</summary>
		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && releasedThisFrame;
		}

		/// <summary>Number of touches this frame.</summary>
		public static int touchCount
		{
			get { return current.Count; }
		}

		/// <summary>The touches of this frame.</summary>
		public static Touch[] touches
		{
			get { return current.ToArray(); }
		}

		/// <summary>The touch at index this frame.</summary>
		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		/// <summary>The device's acceleration in g.</summary>
		public static Vector3 acceleration
		{
			get { return tilt; }
		}

		/// <summary>
		/// Host: moves the mouse to pos (pixels, bottom-left origin) with the left button down or up.
		/// </summary>
		public static void HostMouse(Vector3 pos, bool down)
		{
			mouse = pos;
			if (down && !held)
			{
				pressPending = true;
			}
			if (!down && held)
			{
				releasePending = true;
			}
			held = down;
		}

		/// <summary>
		/// Host: the touches from the next frame on (phases then advance by themselves, see the class).
		/// </summary>
		public static void HostTouches(Touch[] touches)
		{
			current.Clear();
			current.AddRange(touches);
		}

		/// <summary>
		/// Host: the device's acceleration.
		/// </summary>
		public static void HostAcceleration(Vector3 acceleration)
		{
			tilt = acceleration;
		}

		/// <summary>
		/// Start of a frame: a press or release since the last frame shows in this one.
		/// </summary>
		internal static void BeginFrame()
		{
			pressedThisFrame = pressPending;
			releasedThisFrame = releasePending;
			pressPending = false;
			releasePending = false;
		}

		/// <summary>
		/// End of a frame: presses and releases are over; touches that began or moved stand still, ended ones go.
		/// </summary>
		internal static void EndFrame()
		{
			pressedThisFrame = false;
			releasedThisFrame = false;
			for (int i = current.Count - 1; i >= 0; i--)
			{
				Touch touch = current[i];
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					current.RemoveAt(i);
				}
				else
				{
					touch.phase = TouchPhase.Stationary;
					touch.deltaPosition = new Vector2(0f, 0f);
					current[i] = touch;
				}
			}
		}

		/// <summary>
		/// No button, no touch, no acceleration.
		/// </summary>
		internal static void ResetState()
		{
			mouse = new Vector3(0f, 0f, 0f);
			held = false;
			pressPending = false;
			releasePending = false;
			pressedThisFrame = false;
			releasedThisFrame = false;
			current.Clear();
			tilt = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// One finger on the screen.
	/// </summary>
	public struct Touch
	{
		/// <summary>Which finger (stays the same while it touches).</summary>
		public int fingerId { get; set; }

		/// <summary>Position in pixels, bottom-left origin.</summary>
		public Vector2 position { get; set; }

		/// <summary>Movement since the last frame.</summary>
		public Vector2 deltaPosition { get; set; }

		/// <summary>What the finger did this frame.</summary>
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// What a finger did in a frame.
	/// </summary>
	public enum TouchPhase
	{
		/// <summary>Touched the screen.</summary>
		Began = 0,
		/// <summary>Moved.</summary>
		Moved = 1,
		/// <summary>Touches without moving.</summary>
		Stationary = 2,
		/// <summary>Lifted.</summary>
		Ended = 3,
		/// <summary>Tracking stopped.</summary>
		Canceled = 4
	}
}
