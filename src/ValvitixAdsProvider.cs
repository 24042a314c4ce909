using UnityEngine;

/// <summary>
/// In-house ads that stand in for the network named by ProviderName: a test ad, more-games page
/// and banner drawn with OnGUI and labelled with that name. An ad or more-games page reports
/// itself shown and closes a moment later through EndOfAdEvent; a banner stays until HideBanner.
/// Chartboost and PlayHaven serve no banners, so a banner asked of them is reported not shown a
/// moment later through BannerIsNotShownEvent.
/// </summary>
public class ValvitixAdsProvider : MonoBehaviour, IAdsProvider
{
	/// <summary>
	/// Seconds an ad or more-games page stays up before it closes.
	/// </summary>
	private const float adDuration = 2f;

	/// <summary>
	/// Seconds before a network without banners answers a banner request.
	/// </summary>
	private const float bannerReplyDelay = 0.5f;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	/// <summary>
	/// The network these house ads stand in for.
	/// </summary>
	public ValvitixBanner.InterestitialProvider ProviderName { get; set; }

	private bool isAdShow = false;
	private AdType adType;
	private string adText;
	private bool isBannerShow = false;
	private bool bannerRequested = false;
	private BannerPosition bannerPosition;
	private Vector2 bannerSize = new Vector2(320, 50);
	private bool isProviderEnable = true;

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
		{
			transform.parent = parent;
		}
		Logger.Log("Valvitix " + ProviderName + " provider initialized");
	}

	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[]{ AdType.fullscreen, AdType.small };
	}

	public bool ShowAd()
	{
		return ShowAd(AdType.fullscreen);
	}

	public bool ShowAd(AdType type)
	{
		Open(type, ProviderName + " test ad");
		return true;
	}

	public bool ShowMoreGames()
	{
		Open(AdType.fullscreen, ProviderName + " more games");
		return true;
	}

	public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		if (suggestedSize.x > 0 && suggestedSize.y > 0)
		{
			bannerSize = suggestedSize;
		}
		return ShowBanner(bannerPosition);
	}

	/// <summary>
	/// Asks for a banner: shown at once where the network serves banners, otherwise reported not
	/// shown a moment later (unless hidden before then).
	/// </summary>
	public bool ShowBanner(BannerPosition bannerPosition)
	{
		this.bannerPosition = bannerPosition;
		bannerRequested = true;
		isBannerShow = ProviderName != ValvitixBanner.InterestitialProvider.CB && ProviderName != ValvitixBanner.InterestitialProvider.PH;

		if (isBannerShow)
		{
			Logger.Log("Valvitix " + ProviderName + " banner shown at " + bannerPosition);
		}
		else
		{
			Invoke("BannerNotReceived", bannerReplyDelay);
		}
		return true;
	}

	public bool HideBanner()
	{
		bannerRequested = false;
		isBannerShow = false;
		Logger.Log("Valvitix " + ProviderName + " banner hidden");
		if (BannerHideEvent != null)
		{
			BannerHideEvent();
		}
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

	/// <summary>
	/// House ads need no download, so one is always ready.
	/// </summary>
	public bool IsCached
	{
		get
		{
			return true;
		}
	}

	private void Open(AdType type, string text)
	{
		isAdShow = true;
		adType = type;
		adText = text;
		Logger.Log("Valvitix " + text + " shown");
		Invoke("Close", adDuration);
	}

	/// <summary>
	/// Ends an ad or a more-games page alike with EndOfAdEvent: the managers that use these
	/// providers listen to that event only.
	/// </summary>
	private void Close()
	{
		isAdShow = false;
		Logger.Log("Valvitix " + adText + " closed");
		if (EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	private void BannerNotReceived()
	{
		if (!bannerRequested || isBannerShow)
		{
			return;
		}
		bannerRequested = false;
		Logger.Log("Valvitix " + ProviderName + " serves no banners, banner not shown");
		if (BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}

	void OnGUI()
	{
		if (isBannerShow)
		{
			float x = 0;
			if (bannerPosition == BannerPosition.bottom_center || bannerPosition == BannerPosition.up_center)
			{
				x = (Screen.width - bannerSize.x) / 2;
			}
			else if (bannerPosition == BannerPosition.bottom_right || bannerPosition == BannerPosition.up_right)
			{
				x = Screen.width - bannerSize.x;
			}
			float y = 0;
			if (bannerPosition == BannerPosition.bottom_left || bannerPosition == BannerPosition.bottom_center || bannerPosition == BannerPosition.bottom_right)
			{
				y = Screen.height - bannerSize.y;
			}
			GUI.Box(new Rect(x, y, bannerSize.x, bannerSize.y), ProviderName + " test banner");
		}

		if (isAdShow)
		{
			if (adType == AdType.fullscreen)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), adText);
			}
			else
			{
				GUI.Box(new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), adText);
			}
		}
	}
}
