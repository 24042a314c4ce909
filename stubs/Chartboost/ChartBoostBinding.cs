// Stand-in for the Chartboost SDK (iOS binding): logs each call and reports by name to the object "ChartBoostProivider" a moment later, as the native side does.
using UnityEngine;

/// <summary>
/// Chartboost on iOS: interstitials per location, the more-apps page and in-play ads. The native
/// side calls back by name on the GameObject "ChartBoostProivider": didCacheInterstitial,
/// didFailToLoadInterstitial, didFinishInterstitial("close"), didFinishMoreApps("close"),
/// didFailToLoadMoreApps, didCacheInPlay("location@adId"), didFailToCacheInPlay, didShowInPlay(link),
/// didFailToShowInPlay. With SdkNetwork.Fail("Chartboost") the failures come instead.
/// </summary>
public static class ChartBoostBinding
{
	private const string Sdk = "Chartboost";
	private const string Listener = "ChartBoostProivider";

	private static int lastInPlayId;

	/// <summary>
	/// Starts the SDK with the app's id and signature.
	/// </summary>
	public static void init(string appId, string appSignature)
	{
		SdkStandIn.Log(Sdk, "init(" + appId + ", " + appSignature + ")");
	}

	/// <summary>
	/// Loads an interstitial for location (empty = the default one).
	/// </summary>
	public static void cacheInterstitial(string location)
	{
		SdkStandIn.Log(Sdk, "cacheInterstitial(" + Name(location) + ")");
		Later(SdkStandIn.Soon, SdkNetwork.IsDown(Sdk) ? "didFailToLoadInterstitial" : "didCacheInterstitial", location);
	}

	/// <summary>
	/// Shows the interstitial for location; it finishes a moment later.
	/// </summary>
	public static void showInterstitial(string location)
	{
		SdkStandIn.Log(Sdk, "showInterstitial(" + Name(location) + ")");
		if (SdkNetwork.IsDown(Sdk))
		{
			Later(SdkStandIn.Soon, "didFailToLoadInterstitial", location);
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Log(Sdk, "interstitial shown (" + Name(location) + ")"));
		Later(SdkStandIn.Moment, "didFinishInterstitial", "close");
	}

	/// <summary>
	/// Shows the more-apps page for location; it finishes a moment later.
	/// </summary>
	public static void showMoreApps(string location)
	{
		SdkStandIn.Log(Sdk, "showMoreApps(" + Name(location) + ")");
		if (SdkNetwork.IsDown(Sdk))
		{
			Later(SdkStandIn.Soon, "didFailToLoadMoreApps", "");
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Log(Sdk, "more apps shown (" + Name(location) + ")"));
		Later(SdkStandIn.Moment, "didFinishMoreApps", "close");
	}

	/// <summary>
	/// Loads an in-play ad for location; it is reported as "location@adId".
	/// </summary>
	public static void cacheInPlay(string location)
	{
		SdkStandIn.Log(Sdk, "cacheInPlay(" + Name(location) + ")");
		if (SdkNetwork.IsDown(Sdk))
		{
			Later(SdkStandIn.Soon, "didFailToCacheInPlay", location);
			return;
		}
		lastInPlayId++;
		Later(SdkStandIn.Soon, "didCacheInPlay", location + "@" + lastInPlayId);
	}

	/// <summary>
	/// Shows the in-play ad with that id; the user's tap on it is reported with the ad's link.
	/// </summary>
	public static void showInPlay(string adId)
	{
		SdkStandIn.Log(Sdk, "showInPlay(" + adId + ")");
		if (SdkNetwork.IsDown(Sdk))
		{
			Later(SdkStandIn.Soon, "didFailToShowInPlay", "network down");
			return;
		}
		Later(SdkStandIn.Soon, "didShowInPlay", "http://localhost/chartboost/inplay/" + adId);
	}

	private static void Later(float seconds, string callback, string argument)
	{
		PlayerLoop.After(seconds, () => SdkStandIn.Send(Sdk, Listener, callback, argument));
	}

	private static string Name(string location)
	{
		return string.IsNullOrEmpty(location) ? "default" : location;
	}
}
