/*
 * Wraps the MdotM native banner binding behind IAdsProvider. It keeps flags for whether a
 * fullscreen ad or a banner counts as showing, and raises AdAction events when those flags change.
 * The public interface methods set the flags on request. Private handlers such as AdClose,
 * FailToLoadInterestitial, ShowBannerFail and ClickBanner clear the flags and fire EndOfAdEvent,
 * AdFailEvent, BannerIsNotShownEvent or BannerHideEvent. Banner creation and removal go through
 * MdotMBinding, and OnApplicationPause links the fullscreen flag to FalseBackFromBackgroundEvent.
 */
using UnityEngine;

public class IOSMdotMProvider : MonoBehaviour, IAdsProvider
{
    /// <summary>
    /// Set by ShowAd(fullscreen) and cleared by AdClose or FailToLoadInterestitial; it gates
    /// EndOfAdEvent and the pause notice.
    /// </summary>
    private bool isAdShow = false;
    private bool isBannerShow = false;
    private bool isCached = false;
    private bool isProviderEnable = true;

    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;

    public event AdAction EndOfMoreGamesEvent;
    public event AdAction ShowAdEvent;
    public event AdAction ShowMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    /// <summary>
    /// Each On* raiser checks for null first, so nothing is invoked when no handler is subscribed.
    /// </summary>
    private void OnEndOfAd()
    {
        if (this.EndOfAdEvent != null)
        {
            this.EndOfAdEvent();
        }
    }

    private void OnAdFail()
    {
        if (this.AdFailEvent != null)
        {
            this.AdFailEvent();
        }
    }

    private void OnEndOfMoreGames()
    {
        if (this.EndOfMoreGamesEvent != null)
        {
            this.EndOfMoreGamesEvent();
        }
    }

    private void OnShowAd()
    {
        if (this.ShowAdEvent != null)
        {
            this.ShowAdEvent();
        }
    }

    private void OnShowMoreGames()
    {
        if (this.ShowMoreGamesEvent != null)
        {
            this.ShowMoreGamesEvent();
        }
    }

    private void OnBannerHide()
    {
        if (this.BannerHideEvent != null)
        {
            this.BannerHideEvent();
        }
    }

    private void OnBannerNotShown()
    {
        if (this.BannerIsNotShownEvent != null)
        {
            this.BannerIsNotShownEvent();
        }
    }

    /// <summary>
    /// Clears the banner flag before raising BannerIsNotShownEvent, so listeners reading
    /// IsBannerShowed already see false; the text argument is not read.
    /// </summary>
    private void ShowBannerFail(string text)
    {
        this.isBannerShow = false;
        this.OnBannerNotShown();
    }

    /// <summary>
    /// Clears the fullscreen flag before AdFailEvent, so a later AdClose for the same request
    /// raises no EndOfAdEvent.
    /// </summary>
    private void FailToLoadInterestitial(string param)
    {
        Logger.Log("onReceiveInterstitialAdErrorEvent with param=" + param);
        this.isAdShow = false;
        OnAdFail();
    }

    private void SuccessfullLoadInterestitial()
    {

    }

    private void AdClicked()
    {
        Logger.Log("adWillLeaveApplicationEvent");
    }

    /// <summary>
    /// The flag guard lets EndOfAdEvent fire at most once per ShowAd: a second close, or a close
    /// after a failure, finds isAdShow false and only logs.
    /// </summary>
    private void AdClose()
    {
        Logger.Log("onCloseInterstitialAdEvent");

        if (this.isAdShow)
        {
            isAdShow = false;
            this.OnEndOfAd();
        }
    }

    /// <summary>
    /// FalseBackFromBackgroundEvent is raised on every click, BannerHideEvent only when a banner
    /// was flagged showing, and the flag is cleared in both cases.
    /// </summary>
    private void ClickBanner()
    {
        Logger.Log("clickBanner");
        if (this.FalseBackFromBackgroundEvent != null)
        {
            this.FalseBackFromBackgroundEvent();
        }
        if (this.isBannerShow)
        {
            OnBannerHide();
        }

        isBannerShow = false;
    }

    #region IAdsProvider implementation

    /// <summary>
    /// Re-parents this component's transform only when parent is non-null, so the single-argument
    /// overload leaves it where it is.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start MdotM Initialization");

        if (parent != null)
        {
            transform.parent = parent;
        }

        Logger.Log("Finish MdotM Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public AdType[] GetAdTypes()
    {
        AdType[] types = new AdType[1];
        types[0] = AdType.fullscreen;

        return types;
    }

    public bool ShowAd()
    {
        return ShowAd(AdType.fullscreen);
    }

    /// <summary>
    /// Any type other than fullscreen returns false and leaves the flag unchanged.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen)
        {
            isAdShow = true;
            return true;
        }

        return false;
    }

    public bool ShowMoreGames()
    {
        return false;
    }

    /// <summary>
    /// suggestedSize is never used, so a request that insists on it is refused with false;
    /// otherwise this falls through to the position-only overload.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        if (showOnlyInSuggestedSize)
        {
            return false;
        }

        return ShowBanner(bannerPosition);
    }

    public bool ShowBanner(BannerPosition bannerPosition)
    {
        MdotMBannerType bannerType;

        // Picks the size from exact screen dimensions: 768x1024 or 1536x2048, in either
        // orientation, gets normal_ipad, while 640x1136 matches neither value and gets
        // normal_iphone.
        if (Screen.width == 1024 || Screen.height == 1024 || Screen.width == 2048 || Screen.height == 2048)
        {
            bannerType = MdotMBannerType.normal_ipad;
        }
        else
        {
            bannerType = MdotMBannerType.normal_iphone;
        }

        // The six BannerPosition values map to the MdotMAdPosition for the same place, with "up"
        // becoming "top".
        if (bannerPosition == BannerPosition.bottom_center)
        {
            MdotMBinding.createBanner(bannerType, MdotMAdPosition.bottom_center);
        }
        else if (bannerPosition == BannerPosition.bottom_left)
        {
            MdotMBinding.createBanner(bannerType, MdotMAdPosition.bottom_left);
        }
        else if (bannerPosition == BannerPosition.bottom_right)
        {
            MdotMBinding.createBanner(bannerType, MdotMAdPosition.bottom_right);
        }
        else if (bannerPosition == BannerPosition.up_center)
        {
            MdotMBinding.createBanner(bannerType, MdotMAdPosition.top_center);
        }
        else if (bannerPosition == BannerPosition.up_left)
        {
            MdotMBinding.createBanner(bannerType, MdotMAdPosition.top_left);
        }
        else if (bannerPosition == BannerPosition.up_right)
        {
            MdotMBinding.createBanner(bannerType, MdotMAdPosition.top_right);
        }

        isBannerShow = true;

        return true;
    }

    public bool HideBanner()
    {
        // BannerHideEvent is raised before the banner is destroyed, even if none is showing.
        OnBannerHide();
        MdotMBinding.destroyBanner();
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

    public bool IsBannerShowed
    {
        get
        {
            return this.isBannerShow;
        }
    }

    public bool IsProviderEnable
    {
        get
        {
            return this.isProviderEnable;
        }
        set
        {
            this.isProviderEnable = value;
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

    /// <summary>
    /// Unity calls this on pause and resume; only a pause while a fullscreen ad is flagged raises
    /// FalseBackFromBackgroundEvent, and the flag stays set.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause && isAdShow && FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }
}
