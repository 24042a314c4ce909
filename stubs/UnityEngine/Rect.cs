// Stand-in for the Unity engine (UnityEngine): Rect, a rectangle (GUI rectangles have a top-left origin).
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A rectangle given by its corner (x, y), width and height.
	/// </summary>
	public struct Rect
	{
		/// <summary>Left edge.</summary>
		public float x;
		/// <summary>Top edge in GUI coordinates.</summary>
		public float y;
		/// <summary>Width.</summary>
		public float width;
		/// <summary>Height.</summary>
		public float height;

		/// <summary>
		/// Creates a rectangle.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// True when the point lies inside (edges at x and y included, far edges excluded), as in Unity.
		/// </summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// "(x:…, y:…, width:…, height:…)" with two decimals, as Unity prints it.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
