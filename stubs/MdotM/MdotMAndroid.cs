// Stand-in for the MdotM SDK (Android binding): logs each call and answers through MdotMAndroidManager's events a moment later.
using UnityEngine;

/// <summary>
/// MdotM on Android: interstitials and banners. A requested interstitial is reported received, a
/// shown one dismissed a moment later; a created banner is reported received. With
/// SdkNetwork.Fail("MdotM") the error events come instead.
/// </summary>
public static class MdotMAndroid
{
	private const string Sdk = "MdotM";

	/// <summary>
	/// Sets the app key and options for the following requests.
	/// </summary>
	public static void init(string appKey, int refreshSeconds, bool testMode, bool option)
	{
		SdkStandIn.Log(Sdk, "init(" + appKey + ", " + refreshSeconds + ", " + testMode + ", " + option + ")");
	}

	/// <summary>
	/// Loads an interstitial; onReceiveInterstitialAdEvent or onReceiveInterstitialAdErrorEvent follows.
	/// </summary>
	public static void requestInterstitialAd()
	{
		SdkStandIn.Log(Sdk, "requestInterstitialAd()");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				MdotMAndroidManager.Instance.onReceiveInterstitialAdError("network down");
			}
			else
			{
				MdotMAndroidManager.Instance.onReceiveInterstitialAd("");
			}
		});
	}

	/// <summary>
	/// Shows the loaded interstitial; onDismissInterstitialAdEvent follows when it closes.
	/// </summary>
	public static void showInterstitialAd()
	{
		SdkStandIn.Log(Sdk, "showInterstitialAd(): shown");
		PlayerLoop.After(SdkStandIn.Moment, () => MdotMAndroidManager.Instance.onDismissInterstitialAd(""));
	}

	/// <summary>
	/// Creates a banner of that size at that place; onReceiveBannerAdEvent or
	/// onReceiveBannerAdErrorEvent follows.
	/// </summary>
	public static void createBanner(MdotMBanner size, MdotMAdLocation location)
	{
		SdkStandIn.Log(Sdk, "createBanner(" + size + ", " + location + "): created");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				MdotMAndroidManager.Instance.onReceiveBannerAdError("network down");
			}
			else
			{
				MdotMAndroidManager.Instance.onReceiveBannerAd("");
			}
		});
	}

	/// <summary>
	/// Destroys the banner.
	/// </summary>
	public static void destroyBanner()
	{
		SdkStandIn.Log(Sdk, "destroyBanner(): destroyed");
	}
}
