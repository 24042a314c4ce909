/*
 * Acts as an ad provider that shows a native two-button popup whose title, text and link come from
 * PluginManager remote parameters. Content is checked once PluginManager is ready, either during
 * Initialize or from its ready event, and haveContent gates ShowAd. A button click returns through
 * PluginManager.PopupButtonClickEvent as the button's caption, and ClickButton matches it against
 * the same captions passed to ShowPopup. Banner and more-games calls always report false.
 */
using UnityEngine;


public class AndroidLinkPopupProvider : MonoBehaviour,IAdsProvider
{
    #region Event Handling

    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction AdFailEvent;

    public event AdAction EndOfAdEvent;

    public event AdAction EndOfMoreGamesEvent;

    public event AdAction BannerHideEvent;

    public event AdAction BannerIsNotShownEvent;

    #endregion

    #region Private methods

    bool isAdShow = false;
    bool haveContent = false;
    /// <summary>
    /// Order matters: index 0 declines and index 1 opens the link. ClickButton compares each click
    /// to these exact strings.
    /// </summary>
    string[] buttons = new string[] { "No, thanks", "Get it now!" };

    /// <summary>
    /// All three remote parameters must be non-empty. haveContent is only ever set to true here and
    /// never reset.
    /// </summary>
    void CheckPopupContent()
    {
        if (PluginManager.GetRemoteParameter("LINK_POPUP_TITLE") != string.Empty &&
            PluginManager.GetRemoteParameter("LINK_POPUP_TEXT") != string.Empty &&
            PluginManager.GetRemoteParameter("LINK_POPUP_URL") != string.Empty)
            haveContent = true;
    }

    /// <summary>
    /// Both buttons end with EndOfAdEvent, and only the second opens the remote URL first. A
    /// caption matching neither button is ignored, and isAdShow stays true.
    /// </summary>
    void ClickButton(string button)
    {
        if (button == buttons[0])
        {
            isAdShow = false;
            OnEndOfAd();
        }
        if (button == buttons[1])
        {
            Application.OpenURL(PluginManager.GetRemoteParameter("LINK_POPUP_URL"));
            isAdShow = false;
            OnEndOfAd();
        }
    }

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

    #region IAdsProvider implementation

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start LinkPopup Initialization");
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        // If PluginManager is not ready yet, the content check waits for its ready event.
        if (PluginManager.IsPluginManagerReady)
        {
            CheckPopupContent();
        }
        else
        {
            PluginManager.PluginManagerIsReadyEvent += CheckPopupContent;
        }
        PluginManager.PopupButtonClickEvent += ClickButton;

        Logger.Log("Finish LinkPopup Initialization");
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    bool isProviderEnable = true;
    bool isCached = false;

    public AdType[] GetAdTypes()
    {
        return new AdType[] { AdType.small };
    }

    public bool ShowAd()
    {
        return ShowAd(AdType.small);
    }

    /// <summary>
    /// Returns false until PluginManager is ready and the content check has passed. Only
    /// AdType.small shows the popup, and it returns true once ShowPopup has been called.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        if (!PluginManager.IsPluginManagerReady)
        {
            return false;
        }
        if (!haveContent)
        {
            Logger.Log("You dont have content for link popup on server,please ad tags : LINK_POPUP_TITLE LINK_POPUP_TEXT LINK_POPUP_URL");
            return false;
        }
        if (type == AdType.small)
        {

            PluginManager.ShowPopup(PluginManager.GetRemoteParameter("LINK_POPUP_TITLE"), PluginManager.GetRemoteParameter("LINK_POPUP_TEXT"), buttons);
            isAdShow = true;
            return true;
        }
        return false;
    }

    public bool ShowMoreGames()
    {
        return false;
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

    /// <summary>
    /// True from a shown popup until a recognised button is clicked.
    /// </summary>
    public bool IsAdShowed
    {
        get { return isAdShow; }
    }

    public bool IsBannerShowed
    {
        get { return false; }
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
}
