// Stand-in for the MoPub SDK (Android binding): logs each call and answers through MoPubAndroidManager's events a moment later.
using UnityEngine;

/// <summary>
/// MoPub on Android: banners and interstitials. A requested interstitial is reported loaded, a
/// shown one is reported dismissed a moment later; with SdkNetwork.Fail("MoPub") a banner reports onAdFailedEvent
/// and an interstitial onInterstitialFailedEvent.
/// </summary>
public static class MoPubAndroid
{
	private const string Sdk = "MoPub";

	/// <summary>
	/// Creates a banner of that ad unit at that place.
	/// </summary>
	public static void createBanner(string adUnitId, MoPubAdPlacement placement)
	{
		SdkStandIn.Log(Sdk, "createBanner(" + adUnitId + ", " + placement + "): created");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => MoPubAndroidManager.Instance.onAdFailed("network down"));
		}
	}

	/// <summary>
	/// Destroys the banner.
	/// </summary>
	public static void destroyBanner()
	{
		SdkStandIn.Log(Sdk, "destroyBanner(): destroyed");
	}

	/// <summary>
	/// Loads an interstitial of that ad unit; onInterstitialLoadedEvent or onInterstitialFailedEvent follows.
	/// </summary>
	public static void requestInterstitalAd(string adUnitId)
	{
		SdkStandIn.Log(Sdk, "requestInterstitalAd(" + adUnitId + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				MoPubAndroidManager.Instance.onInterstitialFailed("network down");
			}
			else
			{
				MoPubAndroidManager.Instance.onInterstitialLoaded("");
			}
		});
	}

	/// <summary>
	/// Shows the loaded interstitial; onInterstitialDismissedEvent follows when it closes a moment later.
	/// </summary>
	public static void showInterstitalAd()
	{
		SdkStandIn.Log(Sdk, "showInterstitalAd(): shown");
		PlayerLoop.After(SdkStandIn.Moment, () => MoPubAndroidManager.Instance.onInterstitialDismissed(""));
	}
}
