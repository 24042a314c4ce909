// Stand-in for the MoPub SDK (iOS binding): logs each call; an interstitial is reported closed a moment later (AdClose), and an interstitial or banner that cannot load is reported failed (FailToLoadInterestitial, ShowBannerFail), by native callbacks on the object "MoPubAdsProvider".
using UnityEngine;

/// <summary>
/// MoPub on iOS: banners and interstitial requests. The native side reports to the GameObject
/// "MoPubAdsProvider" by name: an interstitial closes a moment later (AdClose). With SdkNetwork.Fail("MoPub")
/// an interstitial fails to load (FailToLoadInterestitial) and a created banner is reported failed (ShowBannerFail).
/// </summary>
public static class MoPubBinding
{
	private const string Sdk = "MoPub";

	/// <summary>
	/// Asks for an interstitial of that ad unit; it is shown and closed a moment later.
	/// </summary>
	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		SdkStandIn.Log(Sdk, "requestInterstitialAd(" + adUnitId + ", " + keywords + ")");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Send(Sdk, "MoPubAdsProvider", "FailToLoadInterestitial", "network down"));
			return;
		}
		PlayerLoop.After(SdkStandIn.Moment, () => SdkStandIn.Send(Sdk, "MoPubAdsProvider", "AdClose", ""));
	}

	/// <summary>
	/// Creates a banner of that type at that place for the ad unit.
	/// </summary>
	public static void createBanner(MoPubBannerType type, MoPubAdPosition position, string adUnitId)
	{
		SdkStandIn.Log(Sdk, "createBanner(" + type + ", " + position + ", " + adUnitId + "): created");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Send(Sdk, "MoPubAdsProvider", "ShowBannerFail", "network down"));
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
