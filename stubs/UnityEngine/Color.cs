// Stand-in for the Unity engine (UnityEngine): Color, an RGBA colour with float channels in [0, 1].
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// An RGBA colour.
	/// </summary>
	public struct Color
	{
		/// <summary>Red.</summary>
		public float r;
		/// <summary>Green.</summary>
		public float g;
		/// <summary>Blue.</summary>
		public float b;
		/// <summary>Alpha (opacity).</summary>
		public float a;

		/// <summary>
		/// Creates a colour from its channels.
		/// </summary>
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Creates an opaque colour.
		/// </summary>
		public Color(float r, float g, float b)
			: this(r, g, b, 1f)
		{
		}

		/// <summary>Opaque white.</summary>
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		/// <summary>Opaque black.</summary>
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		/// <summary>Opaque blue.</summary>
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }

		/// <summary>
		/// Linear interpolation of every channel, t clamped to [0, 1].
		/// </summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>
		/// "RGBA(r, g, b, a)" with three decimals, as Unity prints it.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
