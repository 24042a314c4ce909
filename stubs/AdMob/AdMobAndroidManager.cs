// Stand-in for the AdMob SDK (Android binding): the manager that receives the native callbacks and raises the SDK's events.
using System;

/// <summary>
/// Receives AdMob's native callbacks by name (on the object "AdMobAndroidManager") and raises the
/// matching static events.
/// </summary>
public class AdMobAndroidManager : SdkManager<AdMobAndroidManager>
{
	/// <summary>
	/// A banner could not be loaded; the argument is the error.
	/// </summary>
	public static event Action<string> failedToReceiveAdEvent;

	/// <summary>
	/// Native callback: a banner could not be loaded.
	/// </summary>
	public void failedToReceiveAd(string error)
	{
		SdkStandIn.Log("AdMob", "failedToReceiveAd(" + error + ")");
		if (failedToReceiveAdEvent != null)
		{
			failedToReceiveAdEvent(error);
		}
	}
}
