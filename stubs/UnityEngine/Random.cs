// Stand-in for the Unity engine (UnityEngine): Random, the engine's random number source.
namespace UnityEngine
{
	/// <summary>
	/// Random numbers from one seedable generator.
	/// </summary>
	public static class Random
	{
		private static int currentSeed = System.Environment.TickCount;
		private static System.Random generator = new System.Random(currentSeed);

		/// <summary>
		/// The seed; setting it restarts the sequence (tests use it for repeatable runs).
		/// </summary>
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		/// <summary>
		/// A float in [0, 1], both ends included.
		/// </summary>
		public static float value
		{
			get { return generator.Next(0x1000001) / (float)0x1000000; }
		}

		/// <summary>
		/// A float in [min, max], both ends included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>
		/// An int in [min, max): max excluded; min when the range is empty.
		/// </summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			return min < max ? generator.Next(min, max) : generator.Next(max + 1, min + 1);
		}
	}
}
