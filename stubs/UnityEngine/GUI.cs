// Stand-in for the Unity engine (UnityEngine): GUI (immediate-mode controls) and GUISkin. Nothing is drawn:
// buttons and text fields answer the host's clicks and typing.
namespace UnityEngine
{
	/// <summary>
	/// Immediate-mode GUI. Rectangles are in GUI coordinates (pixels, top-left origin).
	/// A click from the host is handled by the next OnGUI pass: the first Button or TextField whose rectangle
	/// holds it takes it; a click no control takes is dropped at the end of the pass.
	/// A TextField that took a click holds the keyboard until a click lands elsewhere; text the host types
	/// goes to it in the next pass.
	/// </summary>
	public static class GUI
	{
		private static bool clickPending;
		private static Vector2 click;
		private static string typed;
		private static int focusedField = -1;
		private static int fieldIndex;

		/// <summary>
		/// The skin controls are drawn with (kept, not used for drawing).
		/// </summary>
		public static GUISkin skin { get; set; }

		/// <summary>
		/// A push button: true in the pass that handles a host click inside rect.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			if (clickPending && position.Contains(click))
			{
				clickPending = false;
				focusedField = -1;
				return true;
			}
			return false;
		}

		/// <summary>
		/// A one-line text field: returns text, or what the host typed while this field held the keyboard
		/// (fields are told apart by their order in the pass).
		/// </summary>
		public static string TextField(Rect position, string text)
		{
			int index = fieldIndex++;
			if (clickPending && position.Contains(click))
			{
				clickPending = false;
				focusedField = index;
			}
			if (typed != null && index == focusedField)
			{
				string result = typed;
				typed = null;
				return result;
			}
			return text;
		}

		/// <summary>
		/// A text label (draws nothing).
		/// </summary>
		public static void Label(Rect position, string text)
		{
		}

		/// <summary>
		/// A box (draws nothing).
		/// </summary>
		public static void Box(Rect position, string text)
		{
		}

		/// <summary>
		/// A picture (draws nothing).
		/// </summary>
		public static void DrawTexture(Rect position, Texture image)
		{
		}

		/// <summary>
		/// Part of a picture (draws nothing).
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
		}

		/// <summary>
		/// Host API (not Unity): a click at (x, y) in GUI coordinates, for the next OnGUI pass.
		/// </summary>
		public static void HostClick(float x, float y)
		{
			click = new Vector2(x, y);
			clickPending = true;
		}

		/// <summary>
		/// Host API (not Unity): text typed into the field that holds the keyboard, for the next OnGUI pass.
		/// </summary>
		public static void HostType(string text)
		{
			typed = text;
		}

		/// <summary>
		/// Engine side (PlayerLoop, before the OnGUI calls of a frame): starts counting text fields.
		/// </summary>
		internal static void BeginPass()
		{
			fieldIndex = 0;
		}

		/// <summary>
		/// Engine side (PlayerLoop, after the OnGUI calls of a frame): drops a click no control took (the
		/// keyboard focus goes with it) and typing no field took.
		/// </summary>
		internal static void EndPass()
		{
			if (clickPending)
			{
				clickPending = false;
				focusedField = -1;
			}
			typed = null;
		}

		/// <summary>
		/// Engine side (PlayerLoop.Reset): forgets clicks, typing, focus and the skin.
		/// </summary>
		internal static void ResetState()
		{
			clickPending = false;
			typed = null;
			focusedField = -1;
			fieldIndex = 0;
			skin = null;
		}
	}

	/// <summary>
	/// A GUI look (held, not used for drawing).
	/// </summary>
	public class GUISkin : Object
	{
	}
}
