// Stand-in for the Chartboost SDK (Android binding): logs each call and answers through ChartBoostAndroidManager's events a moment later.
using UnityEngine;

/// <summary>
/// Chartboost on Android: interstitials per location and the more-apps page. A cache is reported
/// cached, a shown ad is reported finished a moment later; with SdkNetwork.Fail("Chartboost") both
/// report a failure to load instead.
/// </summary>
public static class ChartBoostAndroid
{
	private const string Sdk = "Chartboost";

	/// <summary>
	/// Starts the SDK with the app's id and signature.
	/// </summary>
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		SdkStandIn.Log(Sdk, "init(" + appId + ", " + appSignature + ", " + shouldRequestInterstitialsInFirstSession + ")");
	}

	/// <summary>
	/// Tells the SDK the activity started.
	/// </summary>
	public static void onStart()
	{
		SdkStandIn.Log(Sdk, "onStart()");
	}

	/// <summary>
	/// Loads an interstitial for location (empty = the default one); didCacheInterstitialEvent or
	/// didFailToLoadInterstitialEvent follows.
	/// </summary>
	public static void cacheInterstitial(string location)
	{
		SdkStandIn.Log(Sdk, "cacheInterstitial(" + Name(location) + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				ChartBoostAndroidManager.Instance.didFailToLoadInterstitial(location);
			}
			else
			{
				ChartBoostAndroidManager.Instance.didCacheInterstitial(location);
			}
		});
	}

	/// <summary>
	/// Shows the interstitial for location; didFinishInterstitialEvent(location) follows when it closes,
	/// didFailToLoadInterstitialEvent(location) when it cannot load.
	/// </summary>
	public static void showInterstitial(string location)
	{
		SdkStandIn.Log(Sdk, "showInterstitial(" + Name(location) + ")");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => ChartBoostAndroidManager.Instance.didFailToLoadInterstitial(location));
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Log(Sdk, "interstitial shown (" + Name(location) + ")"));
		PlayerLoop.After(SdkStandIn.Moment, () => ChartBoostAndroidManager.Instance.didFinishInterstitial(location));
	}

	/// <summary>
	/// Loads the more-apps page; didCacheMoreAppsEvent or didFailToLoadMoreAppsEvent follows.
	/// </summary>
	public static void cacheMoreApps()
	{
		SdkStandIn.Log(Sdk, "cacheMoreApps()");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				ChartBoostAndroidManager.Instance.didFailToLoadMoreApps("");
			}
			else
			{
				ChartBoostAndroidManager.Instance.didCacheMoreApps("");
			}
		});
	}

	/// <summary>
	/// Shows the more-apps page; didFinishMoreAppsEvent("close") follows when it closes,
	/// didFailToLoadMoreAppsEvent when it cannot load.
	/// </summary>
	public static void showMoreApps()
	{
		SdkStandIn.Log(Sdk, "showMoreApps()");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => ChartBoostAndroidManager.Instance.didFailToLoadMoreApps(""));
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Log(Sdk, "more apps shown"));
		PlayerLoop.After(SdkStandIn.Moment, () => ChartBoostAndroidManager.Instance.didFinishMoreApps("close"));
	}

	private static string Name(string location)
	{
		return string.IsNullOrEmpty(location) ? "default" : location;
	}
}
