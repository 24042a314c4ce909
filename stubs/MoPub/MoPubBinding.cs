// Stand-in for the MoPub SDK (iOS binding): logs each call; a banner that cannot load is reported by the native callback ShowBannerFail on the object "MoPubAdsProvider".
using UnityEngine;

/// <summary>
/// MoPub on iOS: banners and interstitial requests. The native side reports to the GameObject
/// "MoPubAdsProvider" by name; with SdkNetwork.Fail("MoPub") a created banner is reported failed
/// (ShowBannerFail).
/// </summary>
public static class MoPubBinding
{
	private const string Sdk = "MoPub";

	/// <summary>
	/// Asks for an interstitial of that ad unit.
	/// </summary>
	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		SdkStandIn.Log(Sdk, "requestInterstitialAd(" + adUnitId + ", " + keywords + ")");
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
