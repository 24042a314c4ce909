/*
 * Tracks interstitial and banner state for an iAd provider: the show calls only set flags and
 * return, and the callback methods clear those flags and raise the matching events. Only
 * fullscreen interstitials are offered, more games are refused, and a banner request ignores
 * position and size.
 */
using UnityEngine;

public class IOSiAdProvider : MonoBehaviour, IAdsProvider
{
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction ShowAdEvent;
	public event AdAction ShowMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

    /// <summary>
    /// Indicate is banner shown
    /// </summary>
    bool isBannerShow = false;
    /// <summary>
    ///  Indicate is ad was shown
    /// </summary>
    bool isAdShow = false;

    #region ad action invocation

    void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }

    void OnAdFail()
    {
        if (AdFailEvent != null)
            AdFailEvent();
    }

    void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)
            EndOfMoreGamesEvent();
    }

    void OnShowAd()
    {
        if (ShowAdEvent != null)
            ShowAdEvent();
    }

    void OnShowMoreGames()
    {
        if (ShowMoreGamesEvent != null)
            ShowMoreGamesEvent();
    }

    void OnBannerHide()
    {
        if (BannerHideEvent != null)
            BannerHideEvent();
    }

    void OnBannerNotShown()
    {
        if (BannerIsNotShownEvent != null)
            BannerIsNotShownEvent();
    }

    #endregion
    
    #region  callback method
    
    /// <summary>
    /// A failed banner clears the shown flag before listeners hear BannerIsNotShown, so
    /// IsBannerShowed already reads false in their handlers.
    /// </summary>
    void ShowBannerFail(string text)
    {
        isBannerShow = false;
        OnBannerNotShown();
    }


    void FailToLoadInterestitial(string param)
    {
        Logger.Log("FailToLoadInterestitial with parametr="+param);
        isAdShow = false;
        OnAdFail();
        
    }

    void SuccessfullLoadInterestitial()
    {
    }

    /// <summary>
    /// The flag makes this idempotent: a second close, or a close after a load failure, raises
    /// nothing, so EndOfAd fires at most once per ShowAd.
    /// </summary>
    void AdClose()
    {
        if (isAdShow)
        {
            isAdShow = false;
            OnEndOfAd();
        }
    }




    /// <summary>
    /// A click counts as leaving the banner: FalseBackFromBackground is raised and the banner is
    /// marked not shown, without BannerHideEvent.
    /// </summary>
    void BannerClicked()
    {
        Logger.Log("BannerClicked iAd");
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
        isBannerShow = false;
    }
    #endregion
    #region IAdsProvider implementation
    public void Initialize (Transform parent, string[] ids)
    {
        Logger.Log("Start iAd Initialization");
        
        if (parent != null)
            this.transform.parent = parent;
        
        Logger.Log("Finish iAd Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public AdType[] GetAdTypes ()
    {
        return new AdType[1]{AdType.fullscreen};
    }

    public bool ShowAd ()
    {
        return ShowAd(AdType.fullscreen);
    }

    /// <summary>
    /// Any type but fullscreen returns false without touching isAdShow.
    /// </summary>
    public bool ShowAd (AdType type)
    {
        if (type == AdType.fullscreen)
        {
            isAdShow = true;
            return true;
        }
        return false;
    }
    
    public bool ShowMoreGames ()
    {
        return false;
    }

    public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        // Refuses outright when the caller insists on its suggested size; otherwise it falls back
        // to the plain request, which ignores position.
        if (showOnlyInSuggestedSize)
            return false;

        return ShowBanner(bannerPosition);
    }

    public bool ShowBanner (BannerPosition bannerPosition)
    {
        isBannerShow = true;
        return true;
    }

    /// <summary>
    /// BannerHideEvent fires before the flag is cleared, so handlers that read IsBannerShowed
    /// during the event still see true.
    /// </summary>
    public bool HideBanner ()
    {
        OnBannerHide();
        isBannerShow = false;
        return true;
    }
    
    public bool IsAdShowed 
    {
        get
        {
            return isAdShow;
        }
    }
    
    public bool IsBannerShowed {
        get {
            return isBannerShow;
        }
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
    private bool isProviderEnable = true;

    private bool isCached = false;
    public bool IsCached
    {
        get
        {
            return isCached;
        }
    }
    #endregion
}
