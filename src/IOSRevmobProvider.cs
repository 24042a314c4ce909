/*
 * Wraps the RevMob SDK on iOS behind the IAdsProvider and ICustomAdsProvider contracts, and acts
 * as RevMob's listener so that SDK reports become this class's AdAction events. Initialize starts
 * the SDK with one app id and works out a device class from the screen's pixel size. That class
 * later picks banner sizes and the resolution used to place banners. Show calls set isAdShow or
 * isBannerShow, and the listener methods clear or act on those flags as RevMob reports a received,
 * failed, clicked or closed ad, keyed on whether the ad type string is "Banner". Initialize must
 * run before any show call, because every show call uses the SDK instance it creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class IOSRevmobProvider : MonoBehaviour, IAdsProvider, ICustomAdsProvider, IRevMobListener
{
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

    /// <summary>
    ///  Indicate is ad was shown
    /// </summary>
    bool isAdShow = false;
    /// <summary>
    /// Set by both ShowBanner overloads and cleared by HideBanner; AdDisplayed reads it to take
    /// down a banner that RevMob reports only after the game has already asked to hide it.
    /// </summary>
    bool isBannerShow = false;
    /// <summary>
    /// True from a banner's AdDisplayed report until that banner fails, is closed or is hidden;
    /// HideBanner calls Hide and Release only while it is true.
    /// </summary>
    bool isBannerRecived = false;
    /// <summary>
    /// Filled by DiscoverDeviceType during Initialize; CreateBanner, GetXCODEResolution and
    /// ShowBanner all branch on it.
    /// </summary>
    IOSDeviceType deviceType;
    /// <summary>
    /// Replaced by each ShowBanner call; HideBanner acts on whichever banner was created last.
    /// </summary>
    RevMobBanner banner;
    RevMob revmob;
    bool isCached = false;
    bool isProviderEnable = true;

    #region ad action invocation


    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
            FalseBackFromBackgroundEvent();
    }

    void OnAdFail()
    {
        if (AdFailEvent != null)
            AdFailEvent();
    }

    void OnEndOfAd()
    {
        if (EndOfAdEvent != null)
            EndOfAdEvent();
    }

    void OnEndOfMoreGames()
    {
        if (EndOfMoreGamesEvent != null)
            EndOfMoreGamesEvent();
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

    public RevMob GetRevMobInstance()
    {
        return revmob;
    }
    #endregion
    #region RevMob report  listener methods

    public void AdDidReceive(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : AdDidReceive : " + revMobAdType);
    }

    public void AdDidFail(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : AdDidFail : " + revMobAdType);
        
        // RevMob names the ad type in a string; only the exact value "Banner" takes the banner
        // branch, and every other type counts as the interstitial started by ShowAd.
        if(revMobAdType == "Banner")
        {
            OnBannerNotShown();
            isBannerRecived = false;
        }
        else
		{
			OnAdFail();
            isAdShow = false;
		}
    }

    public void AdDisplayed(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : AdDisplayed : " + revMobAdType);
       
        if(revMobAdType == "Banner")
        {
            isBannerRecived = true;
            // A banner that arrives after HideBanner already ran (isBannerShow false) is hidden
            // and released at once, since isBannerRecived has just become true.
            if(!isBannerShow)
            {
                HideBanner();
            }
        }
    }

    public void UserClickedInTheAd(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : UserClickedInTheAd : " + revMobAdType);
        
        if(revMobAdType == "Banner")
        {
            // A clicked banner stays on screen, so it stays received for HideBanner to take down.
        }
        else
        {
			OnEndOfAd();
            isAdShow = false;
        }
		// Raised for every click, banner or not, after a non-banner ad has been ended.
		OnFalseBackFromBackground();
        
    }

    public void UserClosedTheAd(string revMobAdType)
    {
        Debug.Log("REVMOB LISTENER : UserClosedTheAd : " + revMobAdType);
        
        if(revMobAdType == "Banner")
        {
             isBannerRecived = false;
        }
        else
		{
			OnEndOfAd();
            isAdShow = false;
		}
    }

    public void InstallDidReceive(string message)
    {
        Debug.Log("REVMOB LISTENER : InstallDidReceive : " + message);
    }

    public void InstallDidFail(string message)
    {
        Debug.Log("REVMOB LISTENER : InstallDidFail : " + message);
    }
    #endregion

    #region IAdsProvider implementation
    #region RevMob methods
    RevMobBanner CreateBanner(BannerPosition position)
    {
        // Picks the standard banner size: 728x90 on ipad and ipad3, and 320x50 on every other
        // device class.
        if (deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3)
            return CreateBanner(position, new Vector2(728,90));
        else
            return CreateBanner(position, new Vector2(320,50));
    }
    RevMobBanner CreateBanner(BannerPosition position, Vector2 size)
    {
        Vector2 resolution = GetXCODEResolution();
        ScreenOrientation[] allScreenOrients = GetScreenOrientations();
        
        float bannerX, bannerY;
        
        // Bottom positions sit flush with the bottom edge: for iphone5 in portrait, resolution
        // 320x568 and size 320x50 give bannerY = 518. Top positions use 0.1f instead of 0.
        if(position == BannerPosition.bottom_center || position == BannerPosition.bottom_left || position == BannerPosition.bottom_right)
        {
            bannerY = resolution.y - size.y;
        }
        else
        {
            bannerY = 0.1f;
        }
        if(position == BannerPosition.bottom_left ||position == BannerPosition.up_left)
        {
            bannerX = 0.1f;
        }
        else if(position == BannerPosition.bottom_center || position == BannerPosition.up_center)
        {
            // Centred X: with resolution 768 and size 728, bannerX = 20; a banner as wide as the
            // screen gives 0, which is replaced by 0.1f, as at the left and top edges.
            bannerX = (resolution.x - size.x)/2;
            if(bannerX == 0)
                bannerX = 0.1f;
        }
        else
        {
            // Right-aligned X, with the same 0 to 0.1f substitution; any position not matched as
            // left or centre lands here.
            bannerX = resolution.x - size.x;
            if(bannerX == 0)
                bannerX = 0.1f;
        }
        
        Logger.Log("CREATE BANNER IN bannerX=" + bannerX + " bannerY=" + bannerY + " size=" + size);
        return revmob.CreateBanner(bannerX, bannerY, size.x, size.y, allScreenOrients);
    }

    ScreenOrientation[] GetScreenOrientations()
    {
        // Only the exact string "true" for the local parameter "isLandscape" selects the landscape
        // set; any other value selects portrait.
        if(PluginManager.GetLocalParameter("isLandscape") == "true")
        {
            ScreenOrientation[] allScreenOrients = {ScreenOrientation.LandscapeLeft, ScreenOrientation.LandscapeLeft, ScreenOrientation.LandscapeRight};
            return allScreenOrients;
            
        }
        else
        {
            ScreenOrientation[] allScreenOrients = {ScreenOrientation.Portrait, ScreenOrientation.PortraitUpsideDown};
            return allScreenOrients;
        }
    }
    
    /// <summary>
    /// Returns a fixed width and height for the device class and orientation, the space in which
    /// CreateBanner positions banners; any class other than iphone5, ipad and ipad3 gets 480x320 or
    /// 320x480.
    /// </summary>
    Vector2 GetXCODEResolution()
    {
        float width = 0;
        float height = 0;
        if(deviceType == IOSDeviceType.iphone5)
        {
            if(PluginManager.GetLocalParameter("isLandscape") == "true")
            {
                width = 568;
                height = 320;
            }
            else
            {
                width = 320;
                height = 568;
            }
            
            
        }
        else if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3)
        {
            if(PluginManager.GetLocalParameter("isLandscape") == "true")
            {
                width = 1024;
                height = 768;
            }
            else
            {
                width = 768;
                height = 1024;
            }
        }
        else
        {
            if(PluginManager.GetLocalParameter("isLandscape") == "true")
            {
                width = 480;
                height = 320;
            }
            else
            {
                width = 320;
                height = 480;
            }
            
        }
        return new Vector2(width,height);
        
    }
    #endregion
    /// <summary>
    /// Matches either screen dimension in pixels against known sizes, in order; a 640x1136 screen
    /// misses 480, 960, 1024 and 2048 and becomes iphone5. A screen matching none leaves deviceType
    /// as it was.
    /// </summary>
    private void DiscoverDeviceType()
    {
        int width = UnityEngine.Screen.width;
        int height = UnityEngine.Screen.height;
        if(width == 480 || height == 480)
            deviceType = IOSDeviceType.iphone3;
        else if(width == 960 || height == 960)
            deviceType = IOSDeviceType.iphone4;
        else if(width == 1024 || height == 1024)
            deviceType = IOSDeviceType.ipad;
        else if(width == 2048 || height == 2048)
            deviceType = IOSDeviceType.ipad3;
        else if(width == 1136 || height == 1136)
            deviceType = IOSDeviceType.iphone5;
    }

    public void Initialize(Transform parent, string[] ids)
    {
        Logger.Log("Start Revmob Initialization");
        
        if(parent != null)
            this.transform.parent = parent;
        

        // ids must hold at least one element; ids[0] is the app id of the platform running, and
        // AndroidRevmobProvider passes the Android one through here too.
        Dictionary<string, string> appIds = new Dictionary<string, string>{{"IOS", ids[0]}, {"Android", ids[0]}};

        // The SDK instance is created here and kept for every later show call, so Initialize must
        // run first; the object's name is handed to RevMob.Start along with the id map.
        revmob = RevMob.Start(appIds, transform.name);
        revmob.SetTimeoutInSeconds(10);

    
        
        // Runs before any banner is made, because banner sizing and placement depend on
        // deviceType.
        DiscoverDeviceType();
        Logger.Log("Finish Revmob Initialization");
    }
    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }
    
    public AdType[] GetAdTypes()
    {
        return new AdType[]{AdType.fullscreen, AdType.small};
    }
    
    /// <summary>
    /// Marks the ad as showing and always asks for a fullscreen ad; it returns true without
    /// checking whether RevMob accepts the request.
    /// </summary>
    public bool ShowAd()
    {
        isAdShow = true;
        ShowAd(AdType.fullscreen);
        return true;
    }
    
    /// <summary>
    /// Only fullscreen and small are served, matching GetAdTypes, and small becomes a RevMob popup.
    /// Any other type returns false and leaves isAdShow untouched.
    /// </summary>
    public bool ShowAd(AdType type)
    {
        if(type == AdType.fullscreen)
        {
            revmob.ShowFullscreen();
            isAdShow = true;
            return true;
        }
        else if(type == AdType.small)
        {
                revmob.ShowPopup();
                isAdShow = true;
            return true;
        }
        else
        { 
            return false;
        }
    }
    
    /// <summary>
    /// Opens the RevMob ad link and at once raises FalseBackFromBackground and EndOfMoreGames,
    /// without waiting for any listener callback.
    /// </summary>
    public bool ShowMoreGames()
    {
        revmob.OpenAdLink();
        OnFalseBackFromBackground();
        OnEndOfMoreGames();

        return true;
    }
    
    /// <summary>
    /// The suggested size is used as given on ipad and iphone3 and halved on every other class; for
    /// example, 640x100 becomes 320x50 on iphone4, iphone5 or ipad3.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
    {
        if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.iphone3)
        {
            banner = CreateBanner(bannerPosition, suggestedSize);
        }
        else
        {
            banner = CreateBanner(bannerPosition, suggestedSize/2);
        }
        
        banner.Show();
        isBannerShow = true;
        return true;
    }
    
    /// <summary>
    /// Uses the device's standard size from CreateBanner(position).
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition )
    {
        banner = CreateBanner(bannerPosition);
        banner.Show();
        isBannerShow = true;
        return true;
    }
    
    public bool HideBanner()
    {
        // Hide and Release run only after RevMob has reported the banner displayed; a banner
        // reported later is hidden by AdDisplayed, as isBannerShow is cleared either way. The hide
        // event is raised either way.
        if(banner != null && isBannerRecived)
        {
            banner.Hide();
            banner.Release();
            isBannerRecived = false;
        }
        isBannerShow = false;
        OnBannerHide();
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
    public bool IsCached
    {
        get
        {
            return isCached;
        }
    }
    
    /// <summary>
    /// The location is ignored; all three location overloads forward to their parameterless forms.
    /// </summary>
    public bool PrepareCustomAd(string location)
    {
        return PrepareCustomAd();
    }
    
    public bool HavePreparedCustomAd(string location)
    {
        return HavePreparedCustomAd();
    }
    
    public bool ShowCustomAd(string location)
    {
        return ShowCustomAd();
    }
    

    /// <summary>
    /// Nothing is loaded ahead: preparation is reported complete at once, and HavePreparedCustomAd
    /// always answers true.
    /// </summary>
    public bool PrepareCustomAd()
    {
        if(CompletePrepareCustomAdEvent != null)
            CompletePrepareCustomAdEvent();
        return true;
    }
    
    public bool HavePreparedCustomAd()
    {
        return true;
    }
    
    /// <summary>
    /// CompleteShowCustomAdEvent fires before the ad link opens; the link goes through the same
    /// OpenAdLink call as ShowMoreGames.
    /// </summary>
    public bool ShowCustomAd()
    {
        if(CompleteShowCustomAdEvent != null)
            CompleteShowCustomAdEvent();
        revmob.OpenAdLink();
        OnFalseBackFromBackground();
        return true;
    }
    #endregion
}
