// Stand-in for the Unity engine (UnityEngine): Screen, the display size (set by the host).
namespace UnityEngine
{
	/// <summary>
	/// The screen in pixels, 1280x720 unless the host sets another size.
	/// </summary>
	public static class Screen
	{
		/// <summary>Width in pixels.</summary>
		public static int width { get; set; } = 1280;

		/// <summary>Height in pixels.</summary>
		public static int height { get; set; } = 720;
	}
}
