// Stand-in for the Unity engine (UnityEngine): AudioClip, a sound asset (no samples).
namespace UnityEngine
{
	/// <summary>
	/// A sound asset; Resources.Load returns these for sound files.
	/// </summary>
	public class AudioClip : Object
	{
	}
}
