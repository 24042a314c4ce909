/*
 * Implements IAdsProvider for a fullscreen-only interstitial: ShowAd does nothing but mark the ad
 * as showing, and the private callbacks clear that mark and raise AdFail or EndOfAd. Initialize
 * keeps the id array and takes its first entry as the ad unit id. All banner calls return false,
 * and ShowMoreGames throws NotImplementedException.
 */
using System;
using UnityEngine;

public class IOSmNectarProvider : MonoBehaviour, IAdsProvider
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

    /// <summary>
    /// Called by name from native code when the interstitial fails to load or closes.
    /// </summary>
    private void FailToLoadInterestitial(string param)
    {
        isAdShow = false;
        OnAdFail();
    }

    /// <summary>
    /// Raises EndOfAd only while an ad is marked as showing, so a close after a load failure or a
    /// repeated close raises nothing.
    /// </summary>
    private void AdClose()
    {
        if (isAdShow)
        {
            isAdShow = false;
            OnEndOfAd();
        }
    }

    #endregion
    #region IAdsProvider implementation
    public void Initialize (Transform parent, string[] ids)
    {
        Logger.Log("Start MoPub Initialization");
        
        if (parent != null)
            this.transform.parent = parent;
        
        this.ids = ids;
        // ids must hold at least one element; an empty array throws IndexOutOfRangeException here,
        // after this.ids has already been set.
        adUnitId = ids[0];
        
        Logger.Log("Finish MoPub Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public AdType[] GetAdTypes ()
    {
        return new AdType[1]{AdType.fullscreen};
    }

    /// <summary>
    /// Always returns true after setting the flag; no load or display request is made from this
    /// class.
    /// </summary>
    public bool ShowAd ()
    {
        isAdShow = true;
    
        return true;
    }
    string adUnitId;
    string[] ids;
    /// <summary>
    /// Types other than fullscreen return false and leave isAdShow unchanged.
    /// </summary>
    public bool ShowAd (AdType type)
    {
        if (type == AdType.fullscreen)
        {
            return ShowAd();
        }
        return false;
    }

    BannerPosition lastPosition;
    public bool ShowMoreGames ()
    {
        throw new NotImplementedException();
    }
    public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        return false;
    }

    public bool ShowBanner (BannerPosition bannerPosition)
    {
        return false;
    }

    public bool HideBanner ()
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
    
    /// <summary>
    /// Always false, matching the banner methods, which never show a banner.
    /// </summary>
    public bool IsBannerShowed {
        get {
            return false;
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
