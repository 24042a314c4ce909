// Stand-in for the AdMob SDK (iOS binding): logs each call; a banner that cannot load is reported by the native callback ShowBannerFail on the object "AdMobAdsProvider".
using UnityEngine;

/// <summary>
/// Banner positions on iOS.
/// </summary>
public enum AdMobBannerPosition
{
	/// <summary>Top, left.</summary>
	TopLeft,
	/// <summary>Top, centre.</summary>
	TopCenter,
	/// <summary>Top, right.</summary>
	TopRight,
	/// <summary>Bottom, left.</summary>
	BottomLeft,
	/// <summary>Bottom, centre.</summary>
	BottomCenter,
	/// <summary>Bottom, right.</summary>
	BottomRight
}

/// <summary>
/// AdMob on iOS: banners. The native side reports to the GameObject "AdMobAdsProvider" by name; with
/// SdkNetwork.Fail("AdMob") a created banner is reported failed (ShowBannerFail).
/// </summary>
public static class AdMobBinding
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
	/// Creates a banner at that place.
	/// </summary>
	public static void createBanner(AdMobBannerPosition position)
	{
		SdkStandIn.Log(Sdk, "createBanner(" + position + "): created");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Send(Sdk, "AdMobAdsProvider", "ShowBannerFail", "network down"));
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
