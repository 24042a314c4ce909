// Stand-in for the Chartboost SDK (Android binding): the manager that receives the native callbacks and raises the SDK's events.
using System;

/// <summary>
/// Receives Chartboost's native callbacks by name (on the object "ChartBoostAndroidManager") and
/// raises the matching static events.
/// </summary>
public class ChartBoostAndroidManager : SdkManager<ChartBoostAndroidManager>
{
	/// <summary>
	/// An interstitial was cached; the argument is its location.
	/// </summary>
	public static event Action<string> didCacheInterstitialEvent;

	/// <summary>
	/// An interstitial could not be loaded; the argument is its location.
	/// </summary>
	public static event Action<string> didFailToLoadInterstitialEvent;

	/// <summary>
	/// A shown interstitial closed; the argument is its location.
	/// </summary>
	public static event Action<string> didFinishInterstitialEvent;

	/// <summary>
	/// The more-apps page was cached.
	/// </summary>
	public static event Action didCacheMoreAppsEvent;

	/// <summary>
	/// The more-apps page could not be loaded.
	/// </summary>
	public static event Action didFailToLoadMoreAppsEvent;

	/// <summary>
	/// The more-apps page closed; the argument says how ("close", or "click" when the user left for the store).
	/// </summary>
	public static event Action<string> didFinishMoreAppsEvent;

	/// <summary>
	/// Native callback: an interstitial for location was cached.
	/// </summary>
	public void didCacheInterstitial(string location)
	{
		SdkStandIn.Log("Chartboost", "didCacheInterstitial(" + location + ")");
		if (didCacheInterstitialEvent != null)
		{
			didCacheInterstitialEvent(location);
		}
	}

	/// <summary>
	/// Native callback: an interstitial for location failed to load.
	/// </summary>
	public void didFailToLoadInterstitial(string location)
	{
		SdkStandIn.Log("Chartboost", "didFailToLoadInterstitial(" + location + ")");
		if (didFailToLoadInterstitialEvent != null)
		{
			didFailToLoadInterstitialEvent(location);
		}
	}

	/// <summary>
	/// Native callback: the interstitial for location closed.
	/// </summary>
	public void didFinishInterstitial(string location)
	{
		SdkStandIn.Log("Chartboost", "didFinishInterstitial(" + location + ")");
		if (didFinishInterstitialEvent != null)
		{
			didFinishInterstitialEvent(location);
		}
	}

	/// <summary>
	/// Native callback: the more-apps page was cached; the argument is ignored.
	/// </summary>
	public void didCacheMoreApps(string empty)
	{
		SdkStandIn.Log("Chartboost", "didCacheMoreApps");
		if (didCacheMoreAppsEvent != null)
		{
			didCacheMoreAppsEvent();
		}
	}

	/// <summary>
	/// Native callback: the more-apps page failed to load; the argument is ignored.
	/// </summary>
	public void didFailToLoadMoreApps(string empty)
	{
		SdkStandIn.Log("Chartboost", "didFailToLoadMoreApps");
		if (didFailToLoadMoreAppsEvent != null)
		{
			didFailToLoadMoreAppsEvent();
		}
	}

	/// <summary>
	/// Native callback: the more-apps page closed, by "close" or "click".
	/// </summary>
	public void didFinishMoreApps(string param)
	{
		SdkStandIn.Log("Chartboost", "didFinishMoreApps(" + param + ")");
		if (didFinishMoreAppsEvent != null)
		{
			didFinishMoreAppsEvent(param);
		}
	}
}
