/*
 * Adapts PlayHaven content requests to IAdsProvider for fullscreen ads and a more-games screen,
 * with no banner support. ShowAd and ShowMoreGames call Request on their requester fields and set
 * isAdShow at once, and ShowMoreGames also sets isMoreGames. Every banner method returns false,
 * and IsBannerShowed is fixed at false. The private On* methods raise their events only when a
 * handler is subscribed.
 */
using UnityEngine;

public class IOSPlayHavenProvider : MonoBehaviour, IAdsProvider
{
    private bool isAdShow = false;
    /// <summary>
    /// Set only by ShowMoreGames, alongside isAdShow.
    /// </summary>
    private bool isMoreGames = false;
    private PlayHavenManager manager;
    private PlayHavenContentRequester contentRequester;
    private PlayHavenContentRequester moreGamesRequester;
    private bool isCached = false;
    private bool isProviderEnable = true;

    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;

    public event AdAction EndOfMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }

    private void OnAdFail()
    {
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

    private void OnBannerHide()
    {
        if (BannerHideEvent != null)
        {
            BannerHideEvent();
        }
    }

    private void OnBannerNotShown()
    {
        if (BannerIsNotShownEvent != null)
        {
            BannerIsNotShownEvent();
        }
    }

    #region IAdsProvider implementation

    /// <summary>
    /// Re-parents under parent only when it is non-null; ids are not read.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Playhaven Initialization");

        if (parent != null)
        {
            transform.parent = parent;
        }

        Logger.Log("Finish Playhaven Initialization");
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

    public bool ShowAd(AdType type)
    {
        if (type == AdType.fullscreen)
        {
            // Request runs before the flag is set, so if it throws, isAdShow stays unchanged.
            contentRequester.Request();
            isAdShow = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts as an ad as well as more games, so IsAdShowed is true afterwards; it returns true
    /// without checking what Request did.
    /// </summary>
    public bool ShowMoreGames()
    {
        isAdShow = true;

        moreGamesRequester.Request();
        isMoreGames = true;

        return true;
    }

    /// <summary>
    /// Both banner overloads and HideBanner return false with no other effect, whatever the
    /// arguments.
    /// </summary>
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

    /// <summary>
    /// isCached starts false and nothing in this class assigns it, so this reports false.
    /// </summary>
    public bool IsCached
    {
        get
        {
            return isCached;
        }
    }

    #endregion
}
