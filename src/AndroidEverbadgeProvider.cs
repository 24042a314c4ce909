/*
 * An IAdsProvider whose only working feature is more games: ShowMoreGames opens a web page built
 * from the configured id and the local "app_name" parameter. It offers no ad types and no banners,
 * so every ShowAd and banner call returns false. isAdShow and isCached are never set true here.
 */
using UnityEngine;

public class AndroidEverbadgeProvider : MonoBehaviour, IAdsProvider
{
	#region AdsProvider events
	
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	
	private void OnFalseBackFromBackground()
	{
		if ( FalseBackFromBackgroundEvent != null )
		{
			FalseBackFromBackgroundEvent();
		}	
	}
	
	private void OnAdFail()
	{
		if ( AdFailEvent != null )
		{
			AdFailEvent();
		}
	}
	
	private void OnEndOfAd()
	{
		if ( EndOfAdEvent != null )
		{
			EndOfAdEvent();
		}
	}
	
	private void OnEndOfMoreGames()
	{
		if ( EndOfMoreGamesEvent != null )
		{
			EndOfMoreGamesEvent();
		}
	}
	
	private void OnBannerHide()
	{
		if ( BannerHideEvent != null )
		{
			BannerHideEvent();
		}	
	}
	
	private void OnBannerNotShown()
	{
		if ( BannerIsNotShownEvent != null )
		{
			BannerIsNotShownEvent();
		}
	}
	
	#endregion
	
	private bool isAdShow = false;
	private bool isCached = false;
	private bool isProviderEnable = true;
	/// <summary>
	/// Stays empty if Initialize receives an empty array, and ShowMoreGames then builds its address
	/// with an empty id segment.
	/// </summary>
	private string everbadgeId = string.Empty;

	public void Initialize ( Transform parent, string[] ids ) 
	{
		Logger.Log( "Start Everbadge Initialization" );
		if ( parent != null )
		{
			this.transform.parent = parent;
		}
		
		// An empty array is allowed; a null array throws on Length.
		if ( ids.Length > 0 )
			{
			everbadgeId = ids[0];
		
		}
		Logger.Log( "Finish Everbadge Initialization" );
	}
	
	public void Initialize( string[] ids )
	{
		Initialize( null, ids );
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[0];
	}
	
	public bool ShowAd()
	{
		return false;
	}
	
	public bool ShowAd( AdType type )
	{
		return false;
	}
	
	/// <summary>
	/// Always returns true. FalseBackFromBackground fires before the page can take focus, and
	/// EndOfAd follows 0.2 s later through Invoke by method name, so renaming OnEndOfAd would break
	/// it.
	/// </summary>
	public bool ShowMoreGames()
	{                              
		// The id and app name are inserted into the address as given.
		Application.OpenURL("http://android.gamesandapps.com/" + everbadgeId + "?source="+PluginManager.GetLocalParameter("app_name"));
		OnFalseBackFromBackground();
		Logger.Log( "EVERBADGE" );	
		Invoke("OnEndOfAd",0.2f);
		return true;
	}
	
	public bool ShowBanner( BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize )
	{
		return false;
	}
	
	public bool ShowBanner( BannerPosition bannerPosition )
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
}
