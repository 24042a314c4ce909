using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps the Chartboost iOS binding as an ads provider: full-screen interstitials (also per location),
/// the more-apps page and in-play "custom" ads per location for the bubbles. The native side answers by
/// calling the private methods below by name on this object ("ChartBoostProivider"), so their names
/// must not change.
/// </summary>
public class IOSChartBoostProvider : MonoBehaviour, IAdsProvider, ILocationAdsProvider, ICustomAdsProvider
{
	#region AdsProvider events

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	public event AdAction CompletePrepareCustomAdEvent;
	public event AdAction FailPrepareCustomAdEvent;
	public event AdAction CompleteShowCustomAdEvent;
	public event AdAction FailShowCustomAdEvent;

	private void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	private void OnAdFail()
	{
		isAdShow = false;
		shownLocation = null;
		if (AdFailEvent != null)
		{
			AdFailEvent();
		}
	}

	private void OnEndOfAd()
	{
		if (EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	private void OnEndOfMoreGames()
	{
		if (EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}

	#endregion

	private bool isAdShow = false;
	private bool isMoreGamesShow = false;
	private bool hasCachedInterestitial = false;
	/// <summary>
	/// Per named location, true while an interstitial is cached and not yet shown.
	/// </summary>
	private Dictionary<string, bool> haveCachedLocations = new Dictionary<string, bool>();
	/// <summary>
	/// A location asked for while nothing was cached there: its ad is shown as soon as it caches.
	/// </summary>
	private string waitingLocation;
	/// <summary>
	/// Location of the interstitial on screen ("" for the default one), null when none is.
	/// </summary>
	private string shownLocation;
	/// <summary>
	/// Prepared in-play ad ids per location, shown front first.
	/// </summary>
	private Dictionary<string, Queue<string>> customAdIds = new Dictionary<string, Queue<string>>();

	#region Native callbacks

	private void didCacheInterstitial(string location)
	{
		Logger.Log("CHARTBOOST didCacheInterstitial: " + location);
		if (string.IsNullOrEmpty(location))
		{
			hasCachedInterestitial = true;
		}
		else if (location == waitingLocation)
		{
			waitingLocation = null;
			Show(location);
		}
		else
		{
			haveCachedLocations[location] = true;
		}
	}

	/// <summary>
	/// A failure for the location on screen or awaited fails the ad; any other only clears its cache.
	/// </summary>
	private void didFailToLoadInterstitial(string location)
	{
		Logger.Log("CHARTBOOST didFailToLoadInterstitial: " + location);
		if (location == waitingLocation)
		{
			waitingLocation = null;
			OnAdFail();
		}
		else if (location == shownLocation)
		{
			OnAdFail();
		}
		else if (string.IsNullOrEmpty(location))
		{
			hasCachedInterestitial = false;
		}
		else
		{
			haveCachedLocations[location] = false;
		}
	}

	/// <summary>
	/// "click" means the user left the app for the store, so the coming resume is not a real return.
	/// </summary>
	private void didFinishInterstitial(string param)
	{
		Logger.Log("CHARTBOOST didFinishInterstitial: " + param);
		if (param == "click")
		{
			OnFalseBackFromBackground();
		}
		shownLocation = null;
		if (isAdShow)
		{
			isAdShow = false;
			OnEndOfAd();
		}
	}

	private void didFinishMoreApps(string param)
	{
		Logger.Log("CHARTBOOST didFinishMoreApps: " + param);
		if (param == "click")
		{
			OnFalseBackFromBackground();
		}
		if (isMoreGamesShow)
		{
			isMoreGamesShow = false;
			OnEndOfMoreGames();
		}
	}

	private void didFailToLoadMoreApps(string empty)
	{
		Logger.Log("CHARTBOOST didFailToLoadMoreApps");
		if (isMoreGamesShow)
		{
			isMoreGamesShow = false;
			OnEndOfMoreGames();
		}
	}

	/// <summary>
	/// ad is "location@adId", e.g. "MW@42".
	/// </summary>
	private void didCacheInPlay(string ad)
	{
		Logger.Log("CHARTBOOST didCacheInPlay: " + ad);
		int separatorIndex = ad.IndexOf('@');
		string location = ad.Substring(0, separatorIndex);
		if (!customAdIds.ContainsKey(location))
		{
			customAdIds.Add(location, new Queue<string>());
		}
		customAdIds[location].Enqueue(ad.Substring(separatorIndex + 1));
		if (CompletePrepareCustomAdEvent != null)
		{
			CompletePrepareCustomAdEvent();
		}
	}

	private void didFailToCacheInPlay(string location)
	{
		Logger.Log("CHARTBOOST didFailToCacheInPlay: " + location);
		if (FailPrepareCustomAdEvent != null)
		{
			FailPrepareCustomAdEvent();
		}
	}

	/// <summary>
	/// The tapped in-play ad's link is opened in the browser.
	/// </summary>
	private void didShowInPlay(string link)
	{
		Logger.Log("CHARTBOOST didShowInPlay: " + link);
		Application.OpenURL(link);
		if (CompleteShowCustomAdEvent != null)
		{
			CompleteShowCustomAdEvent();
		}
	}

	private void didFailToShowInPlay(string reason)
	{
		Logger.Log("CHARTBOOST didFailToShowInPlay: " + reason);
		if (FailShowCustomAdEvent != null)
		{
			FailShowCustomAdEvent();
		}
	}

	#endregion

	#region IAdsProvider methods

	/// <summary>
	/// ids are the app id and the app signature. The default interstitial is cached at once.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		Logger.Log("Start ChartBoost Initialization");
		if (parent != null)
		{
			this.transform.parent = parent;
		}
		ChartBoostBinding.init(ids[0], ids[1]);
		ChartBoostBinding.cacheInterstitial(string.Empty);
		Logger.Log("Finish ChartBoost Initialization");
	}

	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	public bool ShowAd()
	{
		return ShowAd(AdType.fullscreen);
	}

	/// <summary>
	/// Shows the cached interstitial; without one, AdFail follows 0.1 s later. A new one is cached
	/// either way.
	/// </summary>
	public bool ShowAd(AdType type)
	{
		if (type != AdType.fullscreen)
		{
			return false;
		}
		if (hasCachedInterestitial)
		{
			hasCachedInterestitial = false;
			Show(string.Empty);
		}
		else
		{
			Logger.Log("CHARTBOOST has no cached interstitial");
			Invoke("OnAdFail", 0.1f);
		}
		ChartBoostBinding.cacheInterstitial(string.Empty);
		isAdShow = true;
		return true;
	}

	public bool ShowMoreGames()
	{
		return ShowMoreGamesWithLocation(string.Empty);
	}

	public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{
		return false;
	}

	public bool HideBanner()
	{
		return false;
	}

	public bool IsAdShowed
	{
		get { return isAdShow; }
	}

	public bool IsBannerShowed
	{
		get { return false; }
	}

	private bool isProviderEnable = true;
	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set { isProviderEnable = value; }
	}

	public bool IsCached
	{
		get { return hasCachedInterestitial; }
	}

	private void Show(string location)
	{
		shownLocation = location;
		ChartBoostBinding.showInterstitial(location);
	}

	#endregion

	#region ILocationAdsProvider

	/// <summary>
	/// Shows the interstitial cached at the location; otherwise caches it and shows it when it arrives,
	/// or raises AdFail when it cannot be loaded.
	/// </summary>
	public bool ShowAdWithLocation(string location)
	{
		bool cached;
		if (haveCachedLocations.TryGetValue(location, out cached) && cached)
		{
			haveCachedLocations[location] = false;
			Show(location);
		}
		else
		{
			waitingLocation = location;
		}
		ChartBoostBinding.cacheInterstitial(location);
		isAdShow = true;
		return true;
	}

	public bool ShowMoreGamesWithLocation(string location)
	{
		ChartBoostBinding.showMoreApps(location);
		isMoreGamesShow = true;
		return true;
	}

	#endregion

	#region ICustomAdsProvider

	public bool PrepareCustomAd()
	{
		return PrepareCustomAd(string.Empty);
	}

	public bool HavePreparedCustomAd()
	{
		return HavePreparedCustomAd(string.Empty);
	}

	public bool ShowCustomAd()
	{
		return ShowCustomAd(string.Empty);
	}

	public bool PrepareCustomAd(string location)
	{
		ChartBoostBinding.cacheInPlay(location);
		return true;
	}

	public bool HavePreparedCustomAd(string location)
	{
		return customAdIds.ContainsKey(location) && customAdIds[location].Count > 0;
	}

	/// <summary>
	/// Shows the oldest ad prepared for the location; false when none is prepared.
	/// </summary>
	public bool ShowCustomAd(string location)
	{
		if (!HavePreparedCustomAd(location))
		{
			return false;
		}
		ChartBoostBinding.showInPlay(customAdIds[location].Dequeue());
		OnFalseBackFromBackground();
		return true;
	}

	#endregion
}
