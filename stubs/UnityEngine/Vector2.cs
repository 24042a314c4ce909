// Stand-in for the Unity engine (UnityEngine): Vector2, a 2D point, size or direction.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 2D vector; converts to and from Vector3 (z dropped or 0).
	/// </summary>
	public struct Vector2
	{
		/// <summary>X component.</summary>
		public float x;
		/// <summary>Y component.</summary>
		public float y;

		/// <summary>
		/// Creates a vector from its components.
		/// </summary>
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Component by index: 0 = x, 1 = y.
		/// </summary>
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
		}

		/// <summary>Sum.</summary>
		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		/// <summary>Difference.</summary>
		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		/// <summary>Scaling by a number.</summary>
		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		/// <summary>Division by a number.</summary>
		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		/// <summary>
		/// Vector2 to Vector3 with z = 0.
		/// </summary>
		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		/// <summary>
		/// Vector3 to Vector2, dropping z.
		/// </summary>
		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		/// <summary>
		/// "(x, y)" with one decimal, as Unity prints it.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
