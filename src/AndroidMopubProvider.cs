/*
 * Drives the MoPubAndroid plugin as an ad provider with a fullscreen interstitial and banners.
 * Initialize stores the banner and interstitial ad unit ids, creates the MoPubAndroidManager
 * GameObject and subscribes lambdas and handlers to its static events. ShowAd only requests an
 * interstitial. The loaded callback shows it and raises FalseBackFromBackgroundEvent, and the
 * dismissed callback clears isAdShow and raises EndOfAdEvent. Banner failures arrive through the
 * manager's ad-failed event and reset the banner flag.
 */
using UnityEngine;


public class AndroidMopubProvider : MonoBehaviour, IAdsProvider
{
    #region Event Handling
    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction AdFailEvent;

    public event AdAction EndOfAdEvent;

    public event AdAction EndOfMoreGamesEvent;

    public event AdAction ShowAdEvent;

    public event AdAction ShowMoreGamesEvent;


    public event AdAction BannerHideEvent;

    public event AdAction BannerIsNotShownEvent;


    protected void OnEndOfAd()
    {
        if (EndOfAdEvent != null) EndOfAdEvent();
    }

    protected void OnAdFail()
    {
        if (AdFailEvent != null) AdFailEvent();
    }

    protected void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null) EndOfMoreGamesEvent();
    }

    protected void OnShowAd()
    {
        if (ShowAdEvent != null) ShowAdEvent();
    }

    protected void OnShowMoreGames()
    {
        if (ShowMoreGamesEvent != null) ShowMoreGamesEvent();
    }

    protected void OnBannerHide()
    {
        if(BannerHideEvent!=null) BannerHideEvent();
    }

    protected void OnBannerNotShown()
    {
        if(BannerIsNotShownEvent!=null) BannerIsNotShownEvent();
    }
    #endregion

    #region MOPUB

    /// <summary>
    /// The text argument is not read. The flag is cleared before BannerIsNotShownEvent, so
    /// listeners already see IsBannerShowed as false.
    /// </summary>
    protected void ShowBannerFail(string text)
    {
        isBannerShow = false;
        OnBannerNotShown();
    }



    #endregion

    #region IAdsProvider implementation

    #region Private members

    protected bool isBannerShow = false;


    bool isCached = false;

    protected bool isAdShow = false;


    protected bool isProviderEnable = true;


    protected string _bannerAdUnitId = "";
    protected string _interstitialAdUnitId = "";
    #endregion

    #region IAdsProvider Methods

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Mopub Initialization");
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        // ids needs two entries, banner unit id first and interstitial unit id second; fewer
        // throws IndexOutOfRangeException.
        _bannerAdUnitId = ids[0];
        _interstitialAdUnitId = ids[1];

        Logger.Log("Mopub bannerAd: " + _bannerAdUnitId);
        Logger.Log("Mopub interstitalAd: " + _interstitialAdUnitId);

        GameObject go = new GameObject("MoPubAndroidManager", typeof(MoPubAndroidManager));
        // When a parent is given, the manager object is placed under the same parent as this
        // component.
        if (parent != null)
        {
            go.transform.parent = parent;
        }

        // Every ad-failed callback is handled as a banner failure, with empty text.
        MoPubAndroidManager.onAdFailedEvent += () => ShowBannerFail(string.Empty);
        // An interstitial failure raises AdFailEvent but leaves isAdShow set.
        MoPubAndroidManager.onInterstitialFailedEvent += OnAdFail;
        MoPubAndroidManager.onInterstitialLoadedEvent += () =>
            {
                Logger.Log("<<< SHOW FULL SCREEN MOPUB");
                // Shows the interstitial as soon as it loads, then raises
                // FalseBackFromBackgroundEvent directly instead of through a helper.
                MoPubAndroid.showInterstitalAd();

                if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
            }
        ;
        MoPubAndroidManager.onInterstitialDismissedEvent += () =>
            {
                isAdShow = false;

                OnEndOfAd();
            }
        ;

        Logger.Log("Finish Mopub Initialization");
    }



    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    #region IAdsProvider Members

    /// <summary>
    /// Returns no ad types, although ShowAd(AdType) still accepts fullscreen.
    /// </summary>
    public AdType[] GetAdTypes()
    {
        return new AdType[0];
    }

    /// <summary>
    /// Only sends the request. True means the request was made, not that an ad will appear; the
    /// loaded callback shows the ad.
    /// </summary>
    public bool ShowAd()
    {
        MoPubAndroid.requestInterstitalAd(_interstitialAdUnitId);
        isAdShow = true;
        return true;
    }

    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen) return ShowAd();
        return false;
    }

    public bool ShowMoreGames()
    {
        return false;
    }

    /// <summary>
    /// The suggested size is ignored; when the caller requires it, false is returned and nothing is
    /// shown.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition,Vector2 suggestedSize,bool showOnlyInSuggestedSize)
    {
        if (showOnlyInSuggestedSize)
        {
            return false;
        }
        return ShowBanner(bannerPosition);
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        // Set before the position is checked, so a position matching no branch still marks the
        // banner as shown and returns true.
        isBannerShow = true;
     
        if (bannerPosition == BannerPosition.bottom_center)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.BOTTOM_CENTER);
        }
        else if (bannerPosition == BannerPosition.bottom_left)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.BOTTOM_LEFT);
        }
        else if (bannerPosition == BannerPosition.bottom_right)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.BOTTOM_RIGHT);
        }
        else if (bannerPosition == BannerPosition.up_center)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.TOP_CENTER);
        }
        else if (bannerPosition == BannerPosition.up_left)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.TOP_LEFT);
        }
        else if (bannerPosition == BannerPosition.up_right)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.TOP_RIGHT);
        }
                
        return true;
    }

    /// <summary>
    /// The banner is destroyed before BannerHideEvent, and the flag is cleared last, so listeners
    /// still read IsBannerShowed as true.
    /// </summary>
    public bool HideBanner()
    {
        MoPubAndroid.destroyBanner();
        OnBannerHide();
        isBannerShow = false;
        return true;
    }

    public bool IsAdShowed
    {
        // Always false, whatever isAdShow holds.
        get { return false; }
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

    #endregion
}
