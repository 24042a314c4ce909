// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioListener (settings only, no sound).
namespace UnityEngine
{
	/// <summary>
	/// Plays clips: keeps the clip, volume and loop settings and whether Play was called.
	/// </summary>
	public class AudioSource : Behaviour
	{
		/// <summary>The clip Play starts.</summary>
		public AudioClip clip;

		/// <summary>Volume, 0..1.</summary>
		public float volume = 1f;

		/// <summary>Whether the clip repeats.</summary>
		public bool loop;

		/// <summary>
		/// True once Play started a clip (the stand-in has no clip lengths, so a clip never ends by itself).
		/// </summary>
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Starts the clip.
		/// </summary>
		public void Play()
		{
			isPlaying = clip != null;
		}

		/// <summary>
		/// Plays a clip once over whatever is playing (no sound here).
		/// </summary>
		public void PlayOneShot(AudioClip oneShot)
		{
		}
	}

	/// <summary>
	/// The listener's global pause switch.
	/// </summary>
	public class AudioListener : Behaviour
	{
		/// <summary>Pauses every source.</summary>
		public static bool pause;
	}
}
