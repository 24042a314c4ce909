using UnityEngine;

/// <summary>
/// Banner-only AdMob provider for iOS: ShowAd and ShowMoreGames always return false. A banner that
/// fails to load is reported by native code calling ShowBannerFail by name on this object
/// ("AdMobAdsProvider").
/// </summary>
public class IOSAdMobProvider : MonoBehaviour, IAdsProvider
{
	bool isBannerShow = false;
	bool isProviderEnable = true;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	void OnBannerHide()
	{
		if (BannerHideEvent != null)
		{
			BannerHideEvent();
		}
	}

	void OnBannerNotShown()
	{
		if (BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}

	/// <summary>
	/// Called by name from native code when the banner could not be loaded.
	/// </summary>
	void ShowBannerFail(string text)
	{
		Logger.Log("AdMob banner failed: " + text);
		isBannerShow = false;
		OnBannerNotShown();
	}

	/// <summary>
	/// ids[0] is the AdMob publisher id.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		Logger.Log("Start AdMob Initialization");
		if (parent != null)
		{
			transform.parent = parent;
		}
		AdMobBinding.init(ids[0]);
		Logger.Log("Finish AdMob Initialization");
	}

	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { };
	}

	public bool ShowAd()
	{
		return false;
	}

	public bool ShowAd(AdType type)
	{
		return false;
	}

	public bool ShowMoreGames()
	{
		return false;
	}

	/// <summary>
	/// Banners are not sized to a request, so a caller that insists on its suggested size gets false.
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
		isBannerShow = true;
		switch (bannerPosition)
		{
			case BannerPosition.bottom_left:
				AdMobBinding.createBanner(AdMobBannerPosition.BottomLeft);
				break;
			case BannerPosition.bottom_center:
				AdMobBinding.createBanner(AdMobBannerPosition.BottomCenter);
				break;
			case BannerPosition.bottom_right:
				AdMobBinding.createBanner(AdMobBannerPosition.BottomRight);
				break;
			case BannerPosition.up_left:
				AdMobBinding.createBanner(AdMobBannerPosition.TopLeft);
				break;
			case BannerPosition.up_center:
				AdMobBinding.createBanner(AdMobBannerPosition.TopCenter);
				break;
			case BannerPosition.up_right:
				AdMobBinding.createBanner(AdMobBannerPosition.TopRight);
				break;
		}
		return true;
	}

	public bool HideBanner()
	{
		AdMobBinding.destroyBanner();
		isBannerShow = false;
		OnBannerHide();
		return true;
	}

	public bool IsAdShowed
	{
		get { return false; }
	}

	public bool IsBannerShowed
	{
		get { return isBannerShow; }
	}

	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set { isProviderEnable = value; }
	}

	public bool IsCached
	{
		get { return false; }
	}
}
