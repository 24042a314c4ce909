/*
 * Connects MoPub interstitials and banners to IAdsProvider through MoPubBinding and tracks whether
 * a fullscreen ad and a banner count as showing. Initialize must run first. It stores the id
 * array: the first entry is the banner ad unit, and the second is passed when an interstitial is
 * requested. ShowAd and ShowBanner call the binding and set their flags at once. The private
 * failure and close handlers clear those flags before raising AdFailEvent, EndOfAdEvent or
 * BannerIsNotShownEvent.
 */
using UnityEngine;

public class IOSMoPubProvider : MonoBehaviour, IAdsProvider
{
    private bool isBannerShow = false;
    private bool isAdShow = false;
    /// <summary>
    /// Copy of ids[0], passed as the ad unit to every createBanner call.
    /// </summary>
    private string adUnitId = null;
    private string[] ids = null;
    private BannerPosition lastPosition;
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

    private void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
        {
            EndOfAdEvent();
        }
    }

    private void OnAdFail()
    {
        if (AdFailEvent != null)
        {
            AdFailEvent();
        }
    }

    private void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)
        {
            EndOfMoreGamesEvent();
        }
    }

    private void OnShowAd()
    {
        if (ShowAdEvent != null)
        {
            ShowAdEvent();
        }
    }

    private void OnShowMoreGames()
    {
        if (ShowMoreGamesEvent != null)
        {
            ShowMoreGamesEvent();
        }
    }

    private void OnBannerHide()
    {
        if (BannerHideEvent != null)
        {
            BannerHideEvent();
        }
    }

    /// <summary>
    /// Clears the flag and logs before raising BannerIsNotShownEvent, so IsBannerShowed is already
    /// false when listeners run.
    /// </summary>
    private void OnBannerNotShown()
    {
        isBannerShow = false;
        Logger.Log("MoPub Fail " + "adViewDidFailToLoadAdEvent");
        if (BannerIsNotShownEvent != null)
        {
            BannerIsNotShownEvent();
        }
    }

    /// <summary>
    /// Called by name from native code when the interstitial fails to load or closes.
    /// </summary>
    private void FailToLoadInterestitial(string param)
    {
        // Clearing the flag first means a later AdClose for the same request raises no
        // EndOfAdEvent.
        isAdShow = false;
        OnAdFail();
    }

    /// <summary>
    /// EndOfAdEvent fires at most once per ShowAd; a repeated close finds the flag already false.
    /// </summary>
    private void AdClose()
    {
        if (isAdShow)
        {
            isAdShow = false;
            OnEndOfAd();
        }
    }

    /// <summary>
    /// Clears the flag, and OnBannerNotShown then clears it again and logs; the text argument is
    /// not read.
    /// </summary>
    private void ShowBannerFail(string text)
    {
        isBannerShow = false;
        OnBannerNotShown();
    }

    #region IAdsProvider implementation

    /// <summary>
    /// ids needs at least two entries: null fails on ids[0], an empty array throws
    /// IndexOutOfRangeException, and a one-entry array passes here but makes ShowAd throw on
    /// ids[1].
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start MoPub Initialization");

        if (parent != null)
        {
            transform.parent = parent;
        }

        this.ids = ids;
        adUnitId = ids[0];

        Logger.Log("Finish MoPub Initialization");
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
        // The flag is set straight after the request, so it marks a request in flight rather than
        // a confirmed display.
        MoPubBinding.requestInterstitialAd(ids[1], string.Empty);

        isAdShow = true;

        return true;
    }

    /// <summary>
    /// A non-fullscreen type returns false without making any request.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen)
        {
            return ShowAd();
        }

        return false;
    }

    public bool ShowMoreGames()
    {
        return false;
    }

    /// <summary>
    /// suggestedSize is ignored, so a strict-size request is refused; otherwise the position-only
    /// overload runs.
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
        MoPubBannerType bannerType;

        // Either dimension exactly 1024 or 2048 selects the 728x90 banner; any other screen, such
        // as 640x1136, gets 320x50.
        if (Screen.width == 1024 || Screen.height == 1024 || Screen.width == 2048 || Screen.height == 2048)
        {
            bannerType = MoPubBannerType.Size728x90;
        }
        else
        {
            bannerType = MoPubBannerType.Size320x50;
        }

        // Each of the six positions maps to the MoPubAdPosition for the same place, always with
        // the adUnitId stored by Initialize.
        if (bannerPosition == BannerPosition.bottom_center)
        {
            MoPubBinding.createBanner(bannerType, MoPubAdPosition.bottomCenter, adUnitId);
        }
        else if (bannerPosition == BannerPosition.bottom_left)
        {
            MoPubBinding.createBanner(bannerType, MoPubAdPosition.bottomLeft, adUnitId);
        }
        else if (bannerPosition == BannerPosition.bottom_right)
        {
            MoPubBinding.createBanner(bannerType, MoPubAdPosition.bottomRight, adUnitId);
        }
        else if (bannerPosition == BannerPosition.up_center)
        {
            MoPubBinding.createBanner(bannerType, MoPubAdPosition.topCenter, adUnitId);
        }
        else if (bannerPosition == BannerPosition.up_left)
        {
            MoPubBinding.createBanner(bannerType, MoPubAdPosition.topLeft, adUnitId);
        }
        else if (bannerPosition == BannerPosition.up_right)
        {
            MoPubBinding.createBanner(bannerType, MoPubAdPosition.topRight, adUnitId);
        }

        isBannerShow = true;

        return true;
    }

    /// <summary>
    /// Raises no BannerHideEvent; it only destroys the native banner and clears the flag.
    /// </summary>
    public bool HideBanner()
    {
        MoPubBinding.destroyBanner();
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
}
