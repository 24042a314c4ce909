// Stand-in for the Unity engine (UnityEngine): Mathf, float maths helpers.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float maths helpers with Unity's rules (Lerp clamps t, Sign of 0 is 1).
	/// </summary>
	public static class Mathf
	{
		/// <summary>
		/// Absolute value.
		/// </summary>
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		/// <summary>
		/// The value limited to [min, max].
		/// </summary>
		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}
			return value > max ? max : value;
		}

		/// <summary>
		/// The value limited to [0, 1].
		/// </summary>
		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		/// <summary>
		/// Linear interpolation from a to b, t clamped to [0, 1].
		/// </summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		/// <summary>
		/// The larger of two numbers.
		/// </summary>
		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		/// <summary>
		/// 1 for zero or positive values, -1 for negative ones.
		/// </summary>
		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}
	}
}
