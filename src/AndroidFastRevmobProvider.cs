/*
 * Shows a fullscreen ad drawn in-game through OnGUI from bundled textures, while touches are
 * disabled through events. Small ads and more games are passed to a RevMob instance taken from the
 * first AndroidRevmobProvider in the scene, so that provider must exist before Initialize. The
 * layout rectangles are computed once in Initialize from the screen size. ShowAd(fullscreen) only
 * sets showAd; OnGUI then draws the ad each GUI event until the cross ends it with EndOfAd, or any
 * other tap ends it and opens the ad link.
 */
using System;
using UnityEngine;

public class AndroidFastRevmobProvider : MonoBehaviour, IAdsProvider
{
	#region AdsProvider events
	
	public event AdAction DisableAllTouchesEvent;
	public event AdAction EnableAllTouchesEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;
	
	private void OnDisableAllTouches()
	{
		if ( DisableAllTouchesEvent != null )
		{
			DisableAllTouchesEvent();
		}	
	}
	
	private void OnEnableAllTouches()
	{
		if ( EnableAllTouchesEvent != null )
		{
			EnableAllTouchesEvent();
		}
	}
	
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
	/// <summary>
	/// deviceType keeps the first member if DiscoverDeviceType finds no matching size.
	/// </summary>
	protected enum IOSDeviceType
	{
		iphone5,
		iphone4,
		iphone3,
		ipad,
		ipad3
	}
 
	protected bool isAdShow = false;
	protected bool isBannerShow = false;
	protected bool isBannerRecived = false;
	
	private GUISkin skin;
	
	protected IOSDeviceType deviceType;
	
	protected RevMobBanner banner;
	protected RevMob revmob;
	
	/// <summary>
	/// Three ad variants and their matching crosses, loaded together on first use in LoadAd.
	/// </summary>
	private Texture2D[] Tex = new Texture2D[3];
	private Texture2D[] TexCross = new Texture2D[3];
	
	private Texture2D RevMobTex;
	private Texture2D RevMobCross;
	
	private bool showAd = false;
	
	private Rect TexCords;
	private Rect CrossPos;
	
	private bool isProviderEnable = true;
	
	public RevMob GetRevMobInstance()
	{
		return revmob;
	}
	
	/// <summary>
	/// Either dimension may match, so orientation does not matter, and the first match wins:
	/// 1024x768 gives ipad, 1536x2048 gives ipad3, 640x1136 gives iphone5, and 1920x1080 leaves
	/// deviceType unchanged.
	/// </summary>
	private void DiscoverDeviceType()
	{
		int width = Screen.width;
		int height = Screen.height;
		if ( width == 480 || height == 480 )
		{
			deviceType = IOSDeviceType.iphone3;
		}
		else if ( width == 960 || height == 960 )
		{
			deviceType = IOSDeviceType.iphone4;
		}
		else if ( width == 1024 || height == 1024 )
		{
			deviceType = IOSDeviceType.ipad;
		}
		else if ( width == 2048 || height == 2048 )
		{
			deviceType = IOSDeviceType.ipad3;
		}
		else if ( width == 1136 || height == 1136 )
		{
			deviceType = IOSDeviceType.iphone5;
		}
	}
	
	public void Initialize ( Transform parent, string[] ids ) 
	{
		Logger.Log( "Start Fast Revmob Initialization" );
		
		if ( parent != null )
		{
			this.transform.parent = parent;
		}
		
		// In the editor revmob stays null, so ShowAd(small) and ShowMoreGames return false there.
		if ( !Application.isEditor )
		{
			// Only the first provider found is used; in the editor this lookup is skipped.
			AndroidRevmobProvider[] revmobProviders = (AndroidRevmobProvider[])FindObjectsOfType( typeof(AndroidRevmobProvider) );
			if ( revmobProviders.Length <= 0 )
			{
				Logger.Log( "WARNING!!! There is no revmobProvider on scene create one before init FastRevMob" );
			}
			else
			{
				revmob = revmobProviders[0].GetRevMobInstance();
			}
		}
	
		SetTexCords();
		SetCrossPos();
		DiscoverDeviceType();

		skin = (GUISkin)Resources.Load( "PluginManager/ValvitixRevMob/RevMobGUISkin" );
		Logger.Log( "Finish Fast Revmob Initialization" );
	}
	
	public void Initialize( string[] ids )
	{
		Initialize( null, ids );
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[2]{ AdType.fullscreen, AdType.small };
	}
	
	/// <summary>
	/// The result of ShowAd is ignored and true is always returned.
	/// </summary>
	public bool ShowAd()
	{
		ShowAd( AdType.fullscreen );
		return true;
	}
	
	public bool ShowAd( AdType type )
	{
	
		switch ( type )
		{
		// Does not need revmob; it only sets flags, and touches stay disabled until one of the
		// close paths in OnGUI runs.
		case AdType.fullscreen:
			Logger.Log("Show Fast RevMob");
			OnDisableAllTouches();
			showAd = true;
			isAdShow = true;

			return true;
		case AdType.small:
			if ( revmob == null )
			{
				return false;
			}
			revmob.ShowPopup();
			isAdShow = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// TexCords is in texture coordinates (0 to 1) and picks a centered crop. If both sides lie in
	/// 512 to 1024, each is divided by 1024: 800x600 gives W 0.78125, H 0.5859, X 0.109, Y 0.207.
	/// Otherwise the longer side is 1 and the shorter is the side ratio, clamped at 0.5: 1920x1080
	/// gives H 0.5625, Y 0.21875.
	/// </summary>
	private void SetTexCords()
	{	
		float W , H;
		if ( Screen.width >= 512 && Screen.height >= 512 && Screen.width <= 1024 && Screen.height <= 1024 )
		{
			W = ((float)Screen.width) / 1024;		
			H = ((float)Screen.height) / 1024;
		}
		else if ( Screen.width > Screen.height )
		{
			H = (float)Screen.height / Screen.width;
			if ( H <0.5f )
				H = 0.5f;
			W = 1;
		}
		else
		{
			W = (float)Screen.width / Screen.height;
			if ( W < 0.5f )
				W = 0.5f;
			H = 1;
		}
		
		float X = (1f - W) / 2;
		float Y = (1f - H) / 2;
		
		TexCords = new Rect( X, Y, W, H );
	}
	
	/// <summary>
	/// The cross is a square from 20% of each side minus 20, capped at Max, centered in the
	/// top-right fifth below a 20 px margin. For 1280x720: W 236, H 124, capped to 64; X = 1024 +
	/// (256-20-64)/2 = 1110, Y = 20 + (144-20-64)/2 = 50.
	/// </summary>
	private void SetCrossPos()
	{
		float X,Y,W,H;
		float Max = 64;
		if ( Screen.width > 1024 && Screen.height > 1024 )
		{
			Max = 128;
		}
		W = Screen.width * 0.2f;
		H = Screen.height * 0.2f;
		
		W -= 20f;
		H -= 20f;
		
		if ( W < H )
		{
			if ( W < Max )	
			{
				H = W;	
			}
			else
			{
				W = Max;
				H = Max;
			}
		}
		else
		{
			if ( H < Max )
			{
				W = H;
			}
			else
			{
				W = Max;
				H = Max;
			}
		}
		
		X = Screen.width * 0.8f + ( Screen.width/5 - 20 - W ) / 2;
		Y = 20f + ( Screen.height/5 - 20 - H ) / 2;
		
		CrossPos = new Rect( X, Y, W, H );
	}
	
	private void LoadCross()
	{
		RevMobCross = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/cross");
	}
	
	private void LoadAd()
	{
		// If any slot is empty all six textures are reloaded.
		if ( Tex[1] == null || Tex[0] == null || Tex[2] == null )
		{
			Tex[0] = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/revmob_" + 1);
			Tex[1] = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/revmob_" + 2);
			Tex[2] = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/revmob_" + 3);
			
			TexCross[0] = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/cross_" + 1);
			TexCross[1] = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/cross_" + 2);
			TexCross[2] = (Texture2D)Resources.Load("PluginManager/ValvitixRevMob/cross_" + 3);
		}
		
		// p below 0.33 picks index 1, below 0.66 picks 2, otherwise 0, so each variant gets about
		// a third; the cross uses the same index.
		int r = 0;
		float p = UnityEngine.Random.value;
		if ( p < 0.33f )
			r = 1;
		else   
		if ( p < 0.66f )
			r = 2;
		RevMobTex = Tex[r];
		RevMobCross = TexCross[r];
	}
	
	private void ClearTex()
	{
		// With only the ad texture cleared, the next show calls LoadAd again and draws a new
		// random variant.
		RevMobTex = null;
	}
	
	void OnGUI()
	{
		if ( showAd )
		{
		
			GUI.skin = skin;

			if ( RevMobCross == null )
			{
				LoadCross();
			}
            if ( RevMobTex == null )
			{
				LoadAd();
			}
			
			GUI.DrawTextureWithTexCoords( new Rect( 0, 0, Screen.width, Screen.height ), RevMobTex, TexCords );
			GUI.DrawTexture(CrossPos, RevMobCross);
			// The cross is tested first; it sets showAd false, so the "&& showAd" below keeps the
			// same click from also counting as a tap on the ad.
			if ( GUI.Button( CrossPos, string.Empty ) )
			{
				isAdShow = false;
				showAd = false;
				ClearTex();
				OnEnableAllTouches();
				OnEndOfAd();
			}
			if ( GUI.Button( new Rect( Screen.width * 0,  Screen.height * 0,
				                       Screen.width * 1,  Screen.height * 1), string.Empty ) && showAd )
			{
				isAdShow = false;
				showAd = false;
				OnFalseBackFromBackground();
				ClearTex();
				OnEndOfAd();
				OnEnableAllTouches();
				// The link opens only when a RevMob instance exists and the local "RevMob_id"
				// parameter is not empty.
				if (revmob!=null && PluginManager.GetLocalParameter("RevMob_id")!=string.Empty)
				{
				  revmob.OpenAdLink();
				}
			}

            // Resetting the skin keeps this skin from applying to other OnGUI code.
            GUI.skin = null;
			
		}

	}
	
	public bool ShowMoreGames()
	{
		// Returns false in the editor, or when Initialize found no AndroidRevmobProvider.
		if ( revmob == null )
		{
			return false;
		}
		revmob.OpenAdLink();
		OnFalseBackFromBackground();
		OnEndOfMoreGames();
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
			// isBannerShow is never set in this class, so this stays false.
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
	
	private bool isCached = true;
	public bool IsCached
	{
		get
		{
			return isCached;
		}
	}
}
