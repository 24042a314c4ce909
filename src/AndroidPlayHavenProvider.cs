/*
 * Wraps the PlayHaven SDK behind IAdsProvider so the game can request a fullscreen "ad" placement
 * and a "moregames" placement on Android. Initialize builds a PlayHavenManager and two content
 * requesters on their own GameObjects, then subscribes to the manager's callbacks. ShowAd and
 * ShowMoreGames set isAdShow and fire a request. The manager's error and dismiss callbacks clear
 * the flag and raise the failure or end-of-ad events. Banner calls report no support by returning
 * false. Initialize must run before any show call, because the requesters only exist after it.
 */
using UnityEngine;
using PlayHaven;

public class AndroidPlayHavenProvider : MonoBehaviour, IAdsProvider
{
    /// <summary>
    /// Set when a request is issued and cleared by the manager's error or dismiss callbacks;
    /// IsAdShowed reads it.
    /// </summary>
    protected bool isAdShow = false;
    protected bool isProviderEnable = true;
    protected PlayHavenManager manager;

    protected PlayHavenContentRequester contentRequester;
    protected PlayHavenContentRequester moreGamesRequester;

    public event AdAction FalseBackFromBackgroundEvent;
    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;

    /// <summary>
    /// Each On* helper checks for subscribers first, so raising an event with no listeners does
    /// nothing instead of throwing.
    /// </summary>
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

    /// <summary>
    /// ids must hold at least two entries, token first and secret second, or indexing throws. A
    /// null parent leaves every created object at the scene root.
    /// </summary>
    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Playhaven Initialization");
        if (parent != null)
        {
            transform.parent = parent;
        }
      GameObject go = new GameObject("PlayhavenManager");
      if (parent != null)
        {
          go.transform.parent = parent;
        }
        manager = go.AddComponent<PlayHavenManager>();
        manager.tokenAndroid = ids[0];
        manager.secretAndroid = ids[1];
        manager.isAndroidSupported = true;
        manager.whenToGetNotifications = PlayHavenManager.WhenToGetNotifications.Initialization;
        manager.Init();
        Logger.Log("PlayHaven after Init");
      // The type passed to the constructor attaches the component at creation, so the GetComponent
      // call below finds it.
      go = new GameObject("PlayHavenContentRequester", typeof(PlayHavenContentRequester));
      if (parent != null)
        {
          go.transform.parent = parent;
        }
        contentRequester = go.GetComponent<PlayHavenContentRequester>();
        contentRequester.placement = "ad";
        contentRequester.prefetch = PlayHavenContentRequester.WhenToRequest.Auto;
        contentRequester.whenToRequest = PlayHavenContentRequester.WhenToRequest.Auto;
        contentRequester.Init();
      go = new GameObject("PlayHavenContentRequester", typeof(PlayHavenContentRequester));
      if (parent != null)
        {
          go.transform.parent = parent;
        }
        moreGamesRequester = go.GetComponent<PlayHavenContentRequester>();
        moreGamesRequester.placement = "moregames";
        moreGamesRequester.prefetch = PlayHavenContentRequester.WhenToRequest.Auto;
        moreGamesRequester.whenToRequest = PlayHavenContentRequester.WhenToRequest.Auto;
        moreGamesRequester.Init();
      // This handler is shared by both requesters and ignores requestId, so a failed "moregames"
      // request also raises AdFailEvent.
      manager.OnErrorContentRequest += delegate(int requestId, PlayHaven.Error error)
        {
          isAdShow = false;
          Logger.Log("PlayHaven Ad Error");
          OnAdFail();
        };
      // ResponseError counts as a failure. Every other dismiss type counts as a finished ad, so
      // closing "moregames" also raises EndOfAdEvent.
      manager.OnDismissContent += delegate(int requestId, DismissType dismissType)
        {
          isAdShow = false;
          Logger.Log("PlayHaven DismissContent in type=" + dismissType);
          if(dismissType == DismissType.ResponseError){
            OnAdFail();
          }
          else {
            OnEndOfAd();
          }
        };
      // Completion only logs and leaves isAdShow set; only error or dismissal clears it.
      manager.OnRequestCompleted += delegate(int requestId)
        {
          Logger.Log("PlayHaven RequestCompleted");
        };
      Logger.Log("Finish Playhaven Initialization");
    }

    public void Initialize(string[] ids)
    {
      Initialize(null, ids);
    }

    public AdType[] GetAdTypes()
    {
      return new AdType[]{ AdType.fullscreen };
    }

    public bool ShowAd()
    {
      return ShowAd(AdType.fullscreen);
    }
    /// <summary>
    /// For example, ShowAd(AdType.fullscreen) returns true once the request is sent, not once
    /// content appears. Any other type returns false and sends nothing.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        if (type != AdType.fullscreen)
        return false;
      contentRequester.Request();
      isAdShow = true;
      return true;
    }

    /// <summary>
    /// This always returns true. Its outcome arrives through the same shared manager callbacks as
    /// ShowAd.
    /// </summary>
    public bool ShowMoreGames()
    {
      isAdShow = true;
      moreGamesRequester.Request();
      return true;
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

    /// <summary>
    /// The value is only stored here; ShowAd and ShowMoreGames do not check it before requesting.
    /// </summary>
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

    private bool isCached = false;
    
    public bool IsCached
    {
      get
      {
        return isCached;
      }
    }
}
