/*
 * Drives the MdotMAndroid plugin as an ad provider with fullscreen interstitials, a more-games
 * path that uses the same interstitial, and banners. Initialize stores the banner and interstitial
 * ids, creates the manager and listener GameObjects, and subscribes handlers to
 * MdotMAndroidManager's static events. Showing an interstitial takes two steps: ShowAd or
 * ShowMoreGames initialise the plugin and request an ad, and SuccessfullLoadInterestitial shows it
 * once it loads. isAdShow and isMoreGamesShow record which request is live, so the dismiss, click
 * and failure handlers raise the matching end event and then clear the flag.
 */
using UnityEngine;


public class AndroidMdotMProvider : MonoBehaviour,IAdsProvider
{

    #region Event Handling

    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction AdFailEvent;

    public event AdAction EndOfAdEvent;

    public event AdAction EndOfMoreGamesEvent;


    public event AdAction BannerHideEvent;

    public event AdAction BannerIsNotShownEvent;
    #endregion

    #region Event Handlers


    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
    }

    void OnAdFail()
    {
        if (AdFailEvent != null) AdFailEvent();
    }

    void OnEndOfAd()
    {
        if (EndOfAdEvent != null) EndOfAdEvent();
    }

    void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null) EndOfMoreGamesEvent();
    }

    void OnBannerHide()
    {
        if(BannerHideEvent!=null) BannerHideEvent();
    }

    void OnBannerNotShown()
    {
        if(BannerIsNotShownEvent!=null) BannerIsNotShownEvent();
    }
    #endregion

    #region MdotM




    /// <summary>
    /// Handlers are added and never removed, so calling Initialize twice makes each callback run
    /// twice.
    /// </summary>
    void InitEventHandlers()
    {
        MdotMAndroidManager.onReceiveBannerAdEvent += AdDidReceive;
        MdotMAndroidManager.onReceiveBannerAdErrorEvent += AdDidFail;
        MdotMAndroidManager.onReceiveClickInBannerAdEvent += UserClickedInTheAd;

        //interstitial
        MdotMAndroidManager.onReceiveInterstitialAdEvent += SuccessfullLoadInterestitial;
        MdotMAndroidManager.onReceiveInterstitialAdErrorEvent += didFailToLoadInterstitialEvent;
        // The dismiss event carries no location, so an empty one is passed on.
        MdotMAndroidManager.onDismissInterstitialAdEvent += () => didFinishInterstitialEvent(string.Empty);
        // Leaving the application for an ad goes through the same handler as a click.
        MdotMAndroidManager.adWillLeaveApplicationEvent += UserClickedInTheAd;
    }

    #region Event Handlers
    /// <summary>
    /// Only logs; the banner flags are not changed when a banner is received.
    /// </summary>
    public void AdDidReceive()
    {
        Debug.Log("MdotM LISTENER : AdDidReceive ");
    }

    /// <summary>
    /// Clears both banner flags and raises BannerIsNotShownEvent.
    /// </summary>
    public void AdDidFail()
    {
        Debug.Log("MdotM LISTENER : AdDidFail ");
        isBannerShow = false;
        OnBannerNotShown();
        isBannerRecived = false;
    }

    /// <summary>
    /// Ends whichever interstitial was live, then always raises FalseBackFromBackgroundEvent, even
    /// when no ad was showing. A click during more games raises only EndOfMoreGamesEvent, not
    /// EndOfAdEvent.
    /// </summary>
    public void UserClickedInTheAd()
    {
        Debug.Log("MdotM LISTENER : UserClickedInTheAd ");
        if (isAdShow && isMoreGamesShow) OnEndOfMoreGames();
        else if (isAdShow) OnEndOfAd();
        isAdShow = false;
        OnFalseBackFromBackground();
    }

    /// <summary>
    /// Marks the banner as received and hides it straight away if isBannerShow is false by then,
    /// for example after HideBanner was called.
    /// </summary>
    public void AdDisplayed()
    {
        Debug.Log("MdotM LISTENER : AdDisplayed");
        isBannerRecived = true;
        if (!isBannerShow)
        {
            HideBanner();
        }
    }

    /// <summary>
    /// A failure during more games is reported as the end of more games; a failure of a plain ad
    /// raises AdFailEvent. With no live request, nothing is raised.
    /// </summary>
    void didFailToLoadInterstitialEvent()
    {
        Logger.Log("MdotM didFailToLoadInterstitialEvent");
        if (isAdShow && isMoreGamesShow) OnEndOfMoreGames();
        else if (isAdShow) OnAdFail();
        isAdShow = false;
    }



    /// <summary>
    /// Called when intersitital has finised displaying. ( user clicked or not click )
    /// </summary>
    void didFinishInterstitialEvent(string location)
    {
        Logger.Log("MdotM didFinishInterstitialEvent: " + location);
        if (isAdShow && isMoreGamesShow) OnEndOfMoreGames();
        else if (isAdShow) OnEndOfAd();
        isAdShow = false;
    }

    void didCacheInterstitialEvent(string location)
    {
        Logger.Log("MdotM didCacheInterstitialEvent: " + location);
    }

    /// <summary>
    /// Any failure while an ad is showing is reported as the end of more games.
    /// </summary>
    void didFailToLoadMoreAppsEvent()
    {
        Logger.Log("MdotM didFailToLoadMoreAppsEvent");
        if (isAdShow) OnEndOfMoreGames();
        isAdShow = false;
    }

    /// <summary>
    /// Raises the did finish MoreApps event.
    /// </summary>
    /// <param name="param">Parameter.</param>
    void didFinishMoreAppsEvent(string param)
    {
        Logger.Log("MdotM didFinishMoreAppsEvent: " + param);
        // Only the parameter "click" raises FalseBackFromBackgroundEvent; for any parameter, the
        // end event follows while an ad is showing.
        if (param == "click") OnFalseBackFromBackground();
        if (isAdShow) OnEndOfMoreGames();
        isAdShow = false;
    }

    void didCacheMoreAppsEvent()
    {
        Logger.Log("MdotM didCacheMoreAppsEvent");
    }
    #endregion

    #endregion


    #region IAdsProvider implementation

    #region Private members
    /// <summary>
    /// True from a show request until a dismiss, failure or click handler clears it; IsAdShowed
    /// returns it.
    /// </summary>
    protected bool isAdShow = false;
    /// <summary>
    /// Set while the interstitial on screen was asked for by ShowMoreGames, whose end is reported
    /// as the end of more games.
    /// </summary>
    protected bool isMoreGamesShow = false;
    /// <summary>
    /// True after ShowBanner until HideBanner or a banner failure clears it. AdDisplayed hides a
    /// banner that arrives while this is false.
    /// </summary>
    protected bool isBannerShow = false;
    protected bool isBannerRecived = false;

    bool isCached = false;


    bool isProviderEnable = true;


    protected string bannerID = "";
    protected string interstitialID = "";
    #endregion

    #region IAdsProvider Methods

    public void Initialize(Transform parent, string[] ids)
    {

		Logger.Log("Start MdotM Initialization ( Initialize )");
        if (parent != null)
        {
            this.transform.parent = parent;
        }
        // ids must hold at least two entries, banner id first and interstitial id second; fewer
        // throws IndexOutOfRangeException.
        bannerID = ids[0];
        interstitialID = ids[1];

        GameObject go = null;
        // Both components are created before InitEventHandlers subscribes to the manager's events.
        go = new GameObject("MdotMAndroidManager", typeof(MdotMAndroidManager));

        go = new GameObject("MdotMAndroidEventListener", typeof(MdotMAndroidEventListener));
        
        InitEventHandlers();
        Logger.Log("Finish MdotM Initialization ( Initialize )");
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


    void SuccessfullLoadInterestitial()
    {

        Debug.Log("!!! AndroidMdotMProvider SuccessfullLoadInterestitial");


        MdotMAndroid.showInterstitialAd();

    }

    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen)
        {

            Debug.Log("ShowAd MdotM android");
            // init runs with the interstitial id on every request, while ShowBanner runs it with
            // the banner id.
            MdotMAndroid.init(interstitialID, 30, false, true);

            MdotMAndroid.requestInterstitialAd();
            // The ad is not shown here; SuccessfullLoadInterestitial shows it after the load
            // callback.
            isAdShow = true;
            isMoreGamesShow = false;
            return true;
        }
        return false;
    }

    public bool ShowMoreGames()
    {
        MdotMAndroid.init(interstitialID, 30, false, true);

        MdotMAndroid.requestInterstitialAd();
        isAdShow = true;
        // Same request as ShowAd; only this flag differs, and it sends the end callbacks to
        // EndOfMoreGamesEvent.
        isMoreGamesShow = true;
        return true;
    }

    // SUGESTED SIZE UNUSED ON THIS PROVIDER
    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        // The suggested size is ignored, so a caller that requires it gets false and no banner.
        if (showOnlyInSuggestedSize)
        {
            return false;
        }
        return ShowBanner(bannerPosition);
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        MdotMBanner bannerSize;

        // If either side is at least 1024 pixels, the larger banner is used. For example, 1280x720
        // gives BANNER_IPAD and 800x480 gives BANNER_IPHONE.
        if (Screen.width >= 1024 || Screen.height >= 1024)
        {
            bannerSize = MdotMBanner.BANNER_IPAD;
        }
        else
        {
            bannerSize = MdotMBanner.BANNER_IPHONE;
        }

        MdotMAndroid.init(bannerID, 30, false, true);

        //banner
        if (bannerPosition == BannerPosition.bottom_center)
        {
            MdotMAndroid.createBanner(bannerSize, MdotMAdLocation.BOTTOM_CENTER);
        }
        else if (bannerPosition == BannerPosition.bottom_left)
        {
            MdotMAndroid.createBanner(bannerSize, MdotMAdLocation.BOTTOM_LEFT);
        }
        else if (bannerPosition == BannerPosition.bottom_right)
        {
            MdotMAndroid.createBanner(bannerSize, MdotMAdLocation.BOTTOM_RIGHT);
        }
        else if (bannerPosition == BannerPosition.up_center)
        {
            MdotMAndroid.createBanner(bannerSize, MdotMAdLocation.TOP_CENTER);
        }
        else if (bannerPosition == BannerPosition.up_left)
        {
            MdotMAndroid.createBanner(bannerSize, MdotMAdLocation.TOP_LEFT);
        }
        else if (bannerPosition == BannerPosition.up_right)
        {
            MdotMAndroid.createBanner(bannerSize, MdotMAdLocation.TOP_RIGHT);
        }

        // Set and returned as true for any position, including one that matches no branch, where
        // no banner is created.
        isBannerShow = true;
        return true;
    }

    /// <summary>
    /// Clears the flag and raises BannerHideEvent before the plugin banner is destroyed.
    /// </summary>
    public bool HideBanner()
    {
        isBannerShow = false;
        OnBannerHide();
        MdotMAndroid.destroyBanner();
        return true;
    }

    public bool IsAdShowed
    {
        get { return isAdShow; }
    }
    public bool IsBannerShowed
    {
        get { return isBannerShow; }
    }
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

    public bool IsCached
    {
        get
        {
            return isCached;
        }
    }

    #endregion
    #endregion
}
