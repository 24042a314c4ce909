// Stand-in for the Unity engine (UnityEngine): YieldInstruction, WaitForSeconds and Coroutine, what coroutines yield.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of the values a coroutine yields to wait.
	/// </summary>
	public class YieldInstruction
	{
	}

	/// <summary>
	/// Yielded by a coroutine: resume after that many seconds of game time (scaled by Time.timeScale).
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		/// <summary>The wait in game seconds.</summary>
		internal readonly float seconds;

		/// <summary>
		/// A wait of seconds game seconds.
		/// </summary>
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A running coroutine (StartCoroutine's result); yielding it waits until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitFor;
		internal int resumeFrame;
		internal double resumeTime;
	}
}
