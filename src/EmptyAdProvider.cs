/*
 * Implements IAdsProvider without any ad network. A fullscreen request only waits 0.3 seconds in a
 * coroutine and then raises EndOfAdEvent, while banner calls just set or clear a flag. Events are
 * raised through the private On methods, each of which checks for subscribers first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EmptyAdProvider : MonoBehaviour, IAdsProvider
{
	private bool isBannerShowed = false; 
	
	private bool isProviderEnable = true;

	private bool isCached = true;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	private  void OnFalseBackFromBackground() 
	{
		if (FalseBackFromBackgroundEvent != null) { FalseBackFromBackgroundEvent(); }
	}

	private  void OnAdFail() 
	{
		if (AdFailEvent != null) { AdFailEvent(); }
	}
	
	private  void OnEndOfAd() 
	{
		if (EndOfAdEvent != null) { EndOfAdEvent(); }
	}

	private  void OnEndOfMoreGames() 
	{
		if (EndOfMoreGamesEvent != null) { EndOfMoreGamesEvent(); }
	}

	private  void OnBannerHide() 
	{
		if (BannerHideEvent != null) { BannerHideEvent(); }
	}

	private  void OnBannerNotShown() 
	{
		if (BannerIsNotShownEvent != null) { BannerIsNotShownEvent(); }
	}

	public void Initialize(Transform parent, string[] ids)
	{
		// ids are ignored; the object is reparented only when a parent is given.
		if (parent != null) transform.parent = parent;
	}

	public void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[]{AdType.fullscreen};
	}

	public bool ShowAd()
	{
		return ShowAd(AdType.fullscreen);
	}

	public bool ShowAd(AdType type)
	{
		// Only fullscreen is accepted. true is returned right away, before EndOfAdEvent fires 0.3
		// seconds later. The coroutine is started by name, so it needs an active object.
		if (type == AdType.fullscreen) {
			StartCoroutine("WaitBeforeEndOfAd");
			Logger.Log("SHOW EMPTY AD HELL YEAH");
			return true;
		} else
			return false;

	}

	public bool ShowMoreGames()
	{
		throw new System.NotImplementedException();
	}

	public bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		isBannerShowed = true;
		return true;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{
		isBannerShowed = true;
		return true;
	}

	public bool HideBanner()
	{
		// The event is raised before the flag is cleared, so handlers still see IsBannerShowed as
		// true.
		OnBannerHide();
		isBannerShowed = false;
		return true;
	}

	public bool IsAdShowed
	{
		get
		{
			throw new System.NotImplementedException();	
		}
	}

	public bool IsBannerShowed
	{
		get
		{
			return isBannerShowed;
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

	IEnumerator WaitBeforeEndOfAd()
	{
		yield return new WaitForSeconds(0.3f);
		OnEndOfAd();
	}
}
