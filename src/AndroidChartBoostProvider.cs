/*
 * Wraps the ChartBoostAndroid plugin as an IAdsProvider that offers fullscreen interstitials,
 * more-apps screens and per-location custom ads. Static events from ChartBoostAndroidManager feed
 * the handlers below, which update cache flags that the Show methods read; every show call
 * consumes the flag and at once requests the next cache. isAdShow is set by show calls and cleared
 * by the finish or fail callbacks, which raise end events only while it is set. Custom ads arrive
 * as "location@id" strings that are queued per location in customAdIds and taken off that queue by
 * ShowCustomAd. Initialize must run first, since it creates the plugin objects, starts the SDK and
 * subscribes the handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidChartBoostProvider : MonoBehaviour, IAdsProvider
{
	#region AdsProvider events
	
	/// <summary>
	/// Raised where this provider's own ad may send the app to the background: a "click" result
	/// from more apps, a shown custom ad, or a more-games location ad.
	/// </summary>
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
		if ( FalseBackFromBackgroundEvent != null )
		{
			FalseBackFromBackgroundEvent();
		}	
	}
	
	private void OnAdFail()
	{
		if ( AdFailEvent != null )
		{
			AdFailEvent();
		}
	}
	
	private void OnEndOfAd()
	{
		if ( EndOfAdEvent != null )
		{
			EndOfAdEvent();
		}
	}
	
	private void OnEndOfMoreGames()
	{
		if ( EndOfMoreGamesEvent != null )
		{
			EndOfMoreGamesEvent();
		}
	}
	
	private void OnBannerHide()
	{
		if ( BannerHideEvent != null )
		{
			BannerHideEvent();
		}	
	}
	
	private void OnBannerNotShown()
	{
		if ( BannerIsNotShownEvent != null )
		{
			BannerIsNotShownEvent();
		}
	}
	
	#endregion
	
	/// <summary>
	/// Set true by each show request and cleared by the finish or fail callbacks; end events fire
	/// only while it is true, so a finish with no pending show stays silent.
	/// </summary>
	private bool isAdShow = false;
	/// <summary>
	/// Ready flag for the default slot (empty or "Default" location); set by the cache callback,
	/// cleared when shown or when loading fails.
	/// </summary>
	private bool hasCachedInterestitial = false;
	/// <summary>
	/// Readiness per named location; a key exists once the location has had its first cache or fail
	/// callback, and the value is true only while a cached ad waits to be shown.
	/// </summary>
	private Dictionary<string, bool> haveCachedLocations = new Dictionary<string, bool>();
	/// <summary>
	/// Ad ids per location, first in first out: filled by didCacheInPlayInterestitial and consumed
	/// by ShowCustomAd.
	/// </summary>
	private Dictionary<string, List<string> > customAdIds;
	
	#region ChartBoostEventHandlers
	
	/// <summary>
	/// Each call adds another subscription to the static events, so calling it twice would run
	/// every handler twice per event.
	/// </summary>
	private void InitEventHandlers()
	{
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;
		ChartBoostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
		ChartBoostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;

		ChartBoostAndroidManager.didFailToLoadMoreAppsEvent += didFailToLoadMoreAppsEvent;
		ChartBoostAndroidManager.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
		ChartBoostAndroidManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
	}
	
	private void didFailToLoadInterstitialEvent( string location )
	{
		Logger.Log( "didFailToLoadInterstitialEvent: " + location );
		// An empty location and "Default" share one slot, the one ShowAd uses.
		if (string.IsNullOrEmpty(location) || location == "Default")
		{	
			hasCachedInterestitial = false;
		}
		else if (!haveCachedLocations.ContainsKey(location))
		{
			// Only the first failure for an unknown location raises AdFail and retries. For
			// example, ShowAdWithLocation("menu") on a new location only requests a cache; if that
			// fails, AdFail fires once and a new cache is requested, and any later failure only
			// marks the location not ready.
			OnAdFail();
			haveCachedLocations.Add(location,false);
			ChartBoostAndroid.cacheInterstitial(location);
		}
		else
		{
			haveCachedLocations[location] = false;
		}
	}
	
	private void didFinishInterstitialEvent( string location )
	{
		Logger.Log( "CHARTBOOST didFinishInterstitialEvent: " + location );
		// EndOfAd fires only when a show is pending, so a finish that arrives without a preceding
		// show raises nothing.
		if (isAdShow)
		{
			OnEndOfAd();
		}
		isAdShow = false;
	}
	/// <summary>
	/// The first cache of a new named location is shown at once and a new cache is requested; later
	/// caches only mark the location ready.
	/// </summary>
	private void didCacheInterstitialEvent( string location )
	{
		if (string.IsNullOrEmpty(location) || location == "Default")
		{	
			hasCachedInterestitial = true;
		}
		else if (!haveCachedLocations.ContainsKey(location))
		{
			// Added as false because the ad cached here is shown at once; the cache requested next
			// lands in the else branch and sets the flag true.
			haveCachedLocations.Add(location,false);
			ChartBoostAndroid.showInterstitial(location);
			isAdShow = true;
			ChartBoostAndroid.cacheInterstitial(location);
		}
		else
		{
			haveCachedLocations[location] = true;
		}
		Logger.Log(  "didCacheInterstitialEvent: " + location );
	}
	
	private void didFailToLoadMoreAppsEvent()
	{
		Logger.Log( "CHARTBOOST didFailToLoadMoreAppsEvent" );	
		// A load failure of more apps is handled like a finish, so callers waiting on
		// EndOfMoreGames are released.
		if (isAdShow)
		{
			OnEndOfMoreGames();
		}
		isAdShow = false;
	}
	
	private void didFinishMoreAppsEvent( string param )
	{
		Logger.Log( "CHARTBOOST didFinishMoreAppsEvent: " + param)	;
		// On a "click" result FalseBackFromBackground is raised before EndOfMoreGames.
		if (param == "click")
		{
			OnFalseBackFromBackground();
		}
		if (isAdShow)
		{
			OnEndOfMoreGames();
		}
		isAdShow = false;
	}
	private void didCacheMoreAppsEvent()
	{   
		Logger.Log( "CHARTBOOST didCacheMoreAppsEvent" );
	}
	#endregion
	
	#region IAdsProvider methods
	
	/// <summary>
	/// ids must hold at least two elements, app id then signature, or indexing throws. The order is
	/// plugin objects first, then init and onStart, then handler subscription, then the first
	/// default cache request. Calling it again replaces customAdIds and drops every queued id.
	/// </summary>
	public void Initialize ( Transform parent, string[] ids ) 
	{
		Logger.Log("Start ChartBoost Initialization");
		
		if ( parent != null )
		{
			this.transform.parent = parent;
		}
		
		GameObject go = null;
		
		string appId = ids[0];
		string appSignature = ids[1];
		
		go = new GameObject( "ChartBoostManager", typeof( ChartBoostAndroidManager ) );
		if ( parent != null )
		{
			go.transform.parent = parent;
		}
		
		go = new GameObject( "ChartBoostEventListener", typeof( ChartBoostAndroidEventListener ) );
		if ( parent != null )
		{
			go.transform.parent = parent;
		}
		
		ChartBoostAndroid.init( appId, appSignature, true );
		
		ChartBoostAndroid.onStart();		
		InitEventHandlers();
		// hasCachedInterestitial stays false until didCacheInterstitialEvent reports the empty or
		// "Default" location.
		ChartBoostAndroid.cacheInterstitial( string.Empty );
		hasCachedInterestitial = false;
		customAdIds = new Dictionary<string, List<string> >();
		Logger.Log("Finish ChartBoost Initialization");
	}
	
	public void Initialize( string[] ids )
	{
		Initialize( null, ids );
	}
	
	public AdType[] GetAdTypes()
	{
		return new AdType[1]{ AdType.fullscreen };
	}
	
	public bool ShowAd()
	{
		return ShowAd(AdType.fullscreen);
	}
	
	/// <summary>
	/// Only fullscreen is handled, and it returns true even with nothing cached. In that case
	/// AdFail arrives 0.1 s later through Invoke, which finds OnAdFail by its name string, so
	/// renaming that method would break this path. Both branches request the next cache and set
	/// isAdShow.
	/// </summary>
	public bool ShowAd( AdType type )
	{
		
		switch ( type )
		{
		case AdType.fullscreen:
			if (hasCachedInterestitial)
			{
				Logger.Log("HAS CACHED INTERESTITIAL");
				ChartBoostAndroid.showInterstitial( string.Empty );
				hasCachedInterestitial = false;
			}
			else
			{
				Logger.Log("DO NOT HAS CACHED INTERESTITIAL");
				Invoke("OnAdFail",0.1f);
			}
				ChartBoostAndroid.cacheInterstitial( string.Empty );
			isAdShow = true;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Always returns true; isAdShow is cleared later by didFinishMoreAppsEvent or
	/// didFailToLoadMoreAppsEvent.
	/// </summary>
	public bool ShowMoreGames()
	{
		ChartBoostAndroid.showMoreApps();
		ChartBoostAndroid.cacheMoreApps();
		isAdShow = true;
		return true;
	}
	
	public bool ShowBanner( BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize )
	{
		return false;
	}
	
	public bool ShowBanner( BannerPosition bannerPosition )
	{
		return false;
	}
	
	public bool HideBanner()
	{
		return false;
	}
	
	public bool IsAdShowed
	{
		get
		{
			return isAdShow;
		}
	}
	
	public bool IsBannerShowed
	{
		get
		{
			return false;
		}
	}
	
	private bool isProviderEnable = true;
	public bool IsProviderEnable
	{
		get
		{
			return isProviderEnable;
		}
		set
		{
			isProviderEnable = value;
		}
	}
	
	/// <summary>
	/// Never changes, so IsCached always reports true for this provider.
	/// </summary>
	private bool isCached = true;
	public bool IsCached
	{
		get
		{
			return isCached;
		}
	}
	
	#endregion
	
	#region Custom ads methods
	
	/// <summary>
	/// For an unknown location the call only requests a cache and leaves isAdShow false; the
	/// first-cache branch of didCacheInterstitialEvent then shows it. A known location behaves like
	/// ShowAd, with AdFail delayed 0.1 s when nothing is ready.
	/// </summary>
	public bool ShowAdWithLocation(string location)
	{
		if (haveCachedLocations.ContainsKey(location))
		{
			if(haveCachedLocations[location])
			{
				Logger.Log("HAS CACHED INTERESTITIAL");
				ChartBoostAndroid.showInterstitial( location );
				haveCachedLocations[location] = false;
			}
			else
			{
				Logger.Log("DO NOT HAS CACHED INTERESTITIAL for location " + location);
				Invoke("OnAdFail",0.1f);
			}
			ChartBoostAndroid.cacheInterstitial( location);		
			isAdShow = true;
		}
		else
		{
			ChartBoostAndroid.cacheInterstitial( location);
		}
		return true;
	}

	
	/// <summary>
	/// One pending more-games request at a time; a second ShowMoreGamesWithLocation overwrites the
	/// location before the first resolves.
	/// </summary>
	bool getMoreGamesWithLocation = false;
	string moreGamesLocation = string.Empty;

	public bool ShowMoreGamesWithLocation(string location)
	{
		
		getMoreGamesWithLocation = true;
		moreGamesLocation = location;
		// The result arrives through didCacheInPlayInterestitial or
		// failToCacheInPlayInterestitial, which compare against moreGamesLocation.
		PrepareCustomAd(location);
		isAdShow = true;
		return true;
	}
	
	/// <summary>
	/// ad must contain '@', or Substring(0, -1) throws. For "shop@abc" the location is "shop" and
	/// ad_id is "abc"; only the first '@' splits the string.
	/// </summary>
	private void didCacheInPlayInterestitial(string ad)
	{
		Logger.Log( "didCacheInPlayInterestitial ad=" + ad );
		
		int seperatorIndex = ad.IndexOf('@');
 		string location = ad.Substring(0, seperatorIndex);
		string ad_id = ad.Substring(seperatorIndex + 1, ad.Length - seperatorIndex - 1);
 		// A match for the pending more-games request is shown at once instead of being queued,
 		// then resolves that request with EndOfMoreGames and FalseBackFromBackground.
 		if (getMoreGamesWithLocation && moreGamesLocation == location)
		{
			Logger.Log( "CM MG wL didCacheInPlayInterestitial ad=" + ad);
			ChartBoostAndroid.showInterstitial( ad_id );
			isAdShow = false;
			OnEndOfMoreGames();
			OnFalseBackFromBackground();
			getMoreGamesWithLocation = false;
		}
		else
		{
			// Guards callbacks that arrive before Initialize has created the dictionary.
			if (customAdIds == null)
				{
					customAdIds = new Dictionary<string, List<string> >();
				}
				
				if (!customAdIds.ContainsKey(location))
				{
					customAdIds.Add(location, new List<string>());
				}
				customAdIds[location].Add(ad_id);
				OnCompletePreparedCustomAd();
		}
							
	}
	
	private void failToCacheInPlayInterestitial(string location)
	{
		Logger.Log( "failToCacheInPlayInterestitial with location " + location );
		// A failure for the pending more-games location raises AdFail; any other location raises
		// FailPrepareCustomAd.
		if (getMoreGamesWithLocation && moreGamesLocation == location)
		{
			Logger.Log( "CM MG wL failToCacheInPlayInterestitial location=" + location);
			getMoreGamesWithLocation = false;
			isAdShow = false;
			OnAdFail();
		}
		else
		{
			OnFailPrepareCustomAd();
		}
	}
	
	private void didShowInPlayInterestitial(string link)
	{
		Logger.Log( "didShowInPlayInterestitial ad_id=" + link );
		// The parameter is opened as a URL before CompleteShowCustomAd is raised.
		Application.OpenURL( link );
		OnCompleteShowCustomAd();
	}
	
	private void failToShowInPlayInterestitial()
	{
		Logger.Log( "failToShowInPlayInterestitial" );
		OnFailShowCustomAd();
	}
	
	private void OnCompletePreparedCustomAd()
	{
		if ( CompletePrepareCustomAdEvent != null )
		{
			CompletePrepareCustomAdEvent();
		}
	}
	
	private void OnFailPrepareCustomAd()
	{
		if ( FailPrepareCustomAdEvent != null )
		{
			FailPrepareCustomAdEvent();
		}
	}
	
	private void OnCompleteShowCustomAd()
	{
		if ( CompleteShowCustomAdEvent != null )
		{
			CompleteShowCustomAdEvent();
		}
	}
	
	private void OnFailShowCustomAd()
	{
		if ( FailShowCustomAdEvent != null )
		{
			FailShowCustomAdEvent();
		}
	}
	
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
	
	/// <summary>
	/// The request is made through showInterstitial with the location, and true is returned
	/// whatever happens next.
	/// </summary>
	public bool PrepareCustomAd(string location)
	{
		Logger.Log("ChartBoost :: PrepareCustomAd");
		ChartBoostAndroid.showInterstitial(location);
		return true;
	}
	
    /// <summary>
    /// True only when the location's queue holds at least one id.
    /// </summary>
    public bool HavePreparedCustomAd(string location)
	{
		int availableCount = 0;
		if (customAdIds != null && customAdIds.ContainsKey(location))
		{
			availableCount = customAdIds[location].Count;
		}
		if (availableCount > 0)
		{
			return true;
		}
		return false;
	}
	
    public bool ShowCustomAd(string location)
	{
		// Both the empty-string queue and the requested queue must be non-empty; for location ""
		// the two checks coincide. With {"": [a], "shop": [b, c]}, ShowCustomAd("shop") shows b
		// and leaves [c]; if "" were empty it would return false despite "shop" holding ids.
		if (HavePreparedCustomAd() && HavePreparedCustomAd(location))
		{
			string ad_id = customAdIds[location][0];
			customAdIds[location].RemoveAt(0);
			ChartBoostAndroid.showInterstitial( ad_id );
			OnFalseBackFromBackground();
			return true;
		}
		else
		{
			return false;
		}
	}
	

	
	#endregion
}
