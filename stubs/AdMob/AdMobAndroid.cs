// Stand-in for the AdMob SDK (Android binding): logs each call; a banner that cannot load is reported through AdMobAndroidManager.failedToReceiveAdEvent.
using UnityEngine;

/// <summary>
/// AdMob on Android: banners. A created banner is logged; with SdkNetwork.Fail("AdMob") it reports
/// failedToReceiveAdEvent a moment later.
/// </summary>
public static class AdMobAndroid
{
	private const string Sdk = "AdMob";

	/// <summary>
	/// Starts the SDK with the publisher id.
	/// </summary>
	public static void init(string publisherId)
	{
		SdkStandIn.Log(Sdk, "init(" + publisherId + ")");
	}

	/// <summary>
	/// Names the devices that get test ads.
	/// </summary>
	public static void setTestDevices(string[] devices)
	{
		SdkStandIn.Log(Sdk, "setTestDevices(" + string.Join(", ", devices) + ")");
	}

	/// <summary>
	/// Creates a banner of that size at that place.
	/// </summary>
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		SdkStandIn.Log(Sdk, "createBanner(" + type + ", " + placement + "): created");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => AdMobAndroidManager.Instance.failedToReceiveAd("network down"));
		}
	}

	/// <summary>
	/// Destroys the banner.
	/// </summary>
	public static void destroyBanner()
	{
		SdkStandIn.Log(Sdk, "destroyBanner(): destroyed");
	}
}
