// Stand-in for the Unity engine (UnityEngine): SystemInfo, facts about the device (set by the host).
namespace UnityEngine
{
	/// <summary>
	/// The device's properties; the host or a test may change them.
	/// </summary>
	public static class SystemInfo
	{
		/// <summary>The identifier this stand-in device starts with.</summary>
		internal const string DefaultDeviceId = "3f1c9a7e52b84d06a1e7c2d94b6f0e85";

		/// <summary>
		/// The device's unique identifier (host-settable).
		/// </summary>
		public static string deviceUniqueIdentifier { get; set; } = DefaultDeviceId;
	}
}
