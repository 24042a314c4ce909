// Stand-in for the Unity engine (UnityEngine): Time, the loop's clock (simulated: each frame lasts PlayerLoop.frameTime).
namespace UnityEngine
{
	/// <summary>
	/// Game time (scaled by timeScale) and real time, both advanced by PlayerLoop.Frame.
	/// </summary>
	public static class Time
	{
		/// <summary>Game seconds since the start, exact.</summary>
		internal static double gameTime;

		/// <summary>Real seconds since the start, exact.</summary>
		internal static double realTime;

		/// <summary>
		/// Game seconds of the current frame (the fixed step inside FixedUpdate).
		/// </summary>
		public static float deltaTime { get; internal set; }

		/// <summary>
		/// Game seconds between FixedUpdate calls, 0.02 by default.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = 0.02f;

		/// <summary>
		/// Speed of game time: 1 normal, 0 stopped.
		/// </summary>
		public static float timeScale { get; set; } = 1f;

		/// <summary>
		/// Game seconds since the start.
		/// </summary>
		public static float time
		{
			get { return (float)gameTime; }
		}

		/// <summary>
		/// Real seconds since the start, whatever timeScale is.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return (float)realTime; }
		}

		/// <summary>
		/// deltaTime smoothed over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get; private set; }

		/// <summary>
		/// Moves the clocks on by one frame: realStep real seconds, gameStep game seconds.
		/// </summary>
		internal static void Advance(float realStep, float gameStep, bool firstFrame)
		{
			realTime += realStep;
			gameTime += gameStep;
			deltaTime = gameStep;
			smoothDeltaTime = firstFrame ? gameStep : smoothDeltaTime + (gameStep - smoothDeltaTime) * 0.2f;
		}

		/// <summary>
		/// Back to the start values.
		/// </summary>
		internal static void ResetState()
		{
			gameTime = 0;
			realTime = 0;
			deltaTime = 0f;
			smoothDeltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
