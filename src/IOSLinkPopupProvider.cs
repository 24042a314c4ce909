using UnityEngine;

/// <summary>
/// Shows a remotely configured link as a native popup ad: LINK_POPUP_TITLE and LINK_POPUP_TEXT with the
/// buttons "No, thanks" and "Get it now!", the latter opening LINK_POPUP_URL.
/// </summary>
public class IOSLinkPopupProvider : MonoBehaviour, IAdsProvider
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
	bool isProviderEnable = true;
	string[] buttons = new string[] { "No, thanks", "Get it now!" };

	/// <summary>
	/// The popup has content only when the title, the text and the URL are all set remotely.
	/// </summary>
	void CheckPopupContent()
	{
		PluginManager.PluginManagerIsReadyEvent -= CheckPopupContent;
		haveContent = !string.IsNullOrEmpty(PluginManager.GetRemoteParameter("LINK_POPUP_TITLE")) &&
			!string.IsNullOrEmpty(PluginManager.GetRemoteParameter("LINK_POPUP_TEXT")) &&
			!string.IsNullOrEmpty(PluginManager.GetRemoteParameter("LINK_POPUP_URL"));
	}

	/// <summary>
	/// Only answers to this popup's buttons while it is shown; "Get it now!" leaves the app for the link.
	/// </summary>
	void ClickButton(string button)
	{
		if (!isAdShow || (button != buttons[0] && button != buttons[1]))
		{
			return;
		}
		isAdShow = false;
		if (button == buttons[1])
		{
			if (FalseBackFromBackgroundEvent != null)
			{
				FalseBackFromBackgroundEvent();
			}
			Application.OpenURL(PluginManager.GetRemoteParameter("LINK_POPUP_URL"));
		}
		if (EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	void OnDestroy()
	{
		PluginManager.PluginManagerIsReadyEvent -= CheckPopupContent;
		PluginManager.PopupButtonClickEvent -= ClickButton;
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

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.small };
	}

	public bool ShowAd()
	{
		return ShowAd(AdType.small);
	}

	public bool ShowAd(AdType type)
	{
		if (!PluginManager.IsPluginManagerReady || type != AdType.small)
		{
			return false;
		}
		if (!haveContent)
		{
			Logger.Log("You dont have content for link popup on server,please ad tags : LINK_POPUP_TITLE LINK_POPUP_TEXT LINK_POPUP_URL");
			return false;
		}
		PluginManager.ShowPopup(PluginManager.GetRemoteParameter("LINK_POPUP_TITLE"), PluginManager.GetRemoteParameter("LINK_POPUP_TEXT"), buttons);
		isAdShow = true;
		return true;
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
		get { return isProviderEnable; }
		set { isProviderEnable = value; }
	}

	public bool IsCached
	{
		get { return haveContent; }
	}

	#endregion
}
