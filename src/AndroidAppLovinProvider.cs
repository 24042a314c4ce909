/*
 * Shows AppLovin interstitials and banners through IAdsProvider. The public callback methods and
 * the timer coroutine share isAdShow and isBannerShow. Whichever of them first sees isAdShow set
 * raises EndOfAdEvent and clears the flag, so the others stay silent. ShowAd starts a five-second
 * coroutine that ends the ad if no callback has done so. AdDidFail checks the banner flag first,
 * so a failure is blamed on the banner whenever one is flagged. ShowMoreGames simply shows an
 * interstitial.
 */
using UnityEngine;
using System.Collections;

public class AndroidAppLovinProvider : MonoBehaviour, IAdsProvider
{
	bool isAdShow = false;
	bool isBannerShow = false;
	
	float startAdTime;
	float endAdTime;
	
	bool isCached;
	bool isProviderEnable = true;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	void OnFalseBackFromBackground(){

		if(FalseBackFromBackgroundEvent != null){
			FalseBackFromBackgroundEvent();
		}

	}

	void OnAdFail(){

		if(AdFailEvent != null){
			AdFailEvent();
		}
		
	}

	void OnEndOfAd(){
		
		if(EndOfAdEvent != null){
			EndOfAdEvent();
		}
		
	}

	void OnEndOfMoreGames(){
		
		if(EndOfMoreGamesEvent != null){
			EndOfMoreGamesEvent();
		}

	}

	void OnBannerHide(){

		if(BannerHideEvent != null){
			BannerHideEvent();
		}

	}

	void OnBannerNotShown(){
		
		if(BannerIsNotShownEvent != null){
			BannerIsNotShownEvent();
		}
		
	}

	#region AppLovin callbacks

	public void AdWasDisplayed(string text){
		
		Logger.Log("APPLOVIN AdWasDisplayed = "+text);
		
	}

	public void AdWasHidden(string text){
		
		Logger.Log("APPLOVIN AdWasHidden = "+text);
		
		if(isAdShow){
			OnEndOfAd();
			isAdShow = false;
		}
		
	}

	/// <summary>
	/// A click raises FalseBackFromBackgroundEvent first, before the ad is ended. Listeners can
	/// then tell that the app will return from a click-through and not a normal close.
	/// </summary>
	public void AdWasClicked(string text){
		
		Logger.Log("APPLOVIN AdWasClicked = "+text);
		
		OnFalseBackFromBackground();
		
		if(isAdShow){
			OnEndOfAd();
			isAdShow = false;
		}
		
	}

	/// <summary>
	/// If both flags are set, only the banner is cleared and BannerIsNotShownEvent raised. isAdShow
	/// stays true until a hide event or the timer ends it.
	/// </summary>
	public void AdDidFail(string text){
		
		Logger.Log("APPLOVIN AdDidFail = "+text);
		
		if(isBannerShow){
			isBannerShow = false;
			OnBannerNotShown();
		}else if(isAdShow){
			isAdShow = false;
			OnAdFail();
		}
		
	}

	public void AdDidLoad(string text){
		
		Logger.Log("APPLOVIN AdDidLoad = "+text);
		
	}
	#endregion
	
	public void Initialize(Transform parent, string[] ids){
		
		Logger.Log("Start AppLovin Initialization");
		
		if(parent != null){
			transform.parent = parent;
		}
		
		AppLovin.InitializeSdk();

		Logger.Log("End AppLovin Initialization");

	}
	
	public void Initialize(string[] ids){
		Initialize(null, ids);
	}
	
	public AdType[] GetAdTypes(){

		return new AdType[]{AdType.fullscreen};

	}
	
	public bool ShowAd(){
		
		return ShowAd(AdType.fullscreen);

	}
	
	public bool ShowAd(AdType type){

		if(type == AdType.fullscreen){
			isAdShow = true;
			Logger.Log("AppLovin full screen");
			
			AppLovin.ShowInterstitial();
			
			// The wait uses real time, so it still runs out while Time.timeScale is zero. For
			// example, a start at 12.0 s ends the ad at 17.0 s unless AdWasHidden or AdWasClicked
			// clears isAdShow first.
			StartCoroutine(instantFinish());
			
			return true;
		}
		return false;
		
	}

	IEnumerator instantFinish(){
		Logger.Log("Start InstantFinish");

		startAdTime = Time.realtimeSinceStartup;
		endAdTime = startAdTime + 5f;

		Logger.Log("instantFinish: TMP SOLUTION");
		
		while(Time.realtimeSinceStartup < endAdTime){
			yield return 0;
		}
		
		if(isAdShow){
			OnEndOfAd();
		}

		isAdShow = false;
		
		Logger.Log("instantFinish: END");
		
		yield return false;
	}
	
	/// <summary>
	/// Both overloads end the ad only if it is still flagged, so they never repeat an EndOfAdEvent
	/// already raised by the timer or a callback.
	/// </summary>
	void didFinishInterstitialEvent(string location){
		
		Logger.Log("APPLOVIN didFinishInterstitialEvent: " + location);
		
		if(isAdShow){
			OnEndOfAd();
		}
		
		isAdShow = false;
		
	}

	void didFinishInterstitialEvent(){
		
		Logger.Log("APPLOVIN didFinishInterstitialEvent: TMP SOLUTION");
		
		if(isAdShow){
			OnEndOfAd();
		}
		
		isAdShow = false;
		
	}
	
	public bool ShowMoreGames(){

		return ShowAd();

	}

	public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		
		// The cast truncates, so a width of 320.7 becomes 320. showOnlyInSuggestedSize is not
		// consulted here.
		AppLovin.SetAdWidth((int)suggestedSize.x);
		
		return ShowBanner(bannerPosition);
		
	}
	
	public bool ShowBanner (BannerPosition bannerPosition)
	{
		
		// The flag is set before the plugin call so that a failure reported by AdDidFail is routed
		// to the banner.
		isBannerShow = true;
		
		Logger.Log("AppLovin Show Bannner");
		
		if(bannerPosition == BannerPosition.bottom_center){
			AppLovin.ShowAd(-10000, -50000); //BOTTOMCENTER
        }else if(bannerPosition == BannerPosition.bottom_left){
			AppLovin.ShowAd(-20000, -50000); //BOTTOMLEFT
		}else if(bannerPosition == BannerPosition.bottom_right){
			AppLovin.ShowAd(-30000, -50000); //BOTTOMRIGHT
		}else if(bannerPosition == BannerPosition.up_center){
			AppLovin.ShowAd(-10000, -40000); //TOPCENTER
		}else if(bannerPosition == BannerPosition.up_left){
			AppLovin.ShowAd(-20000, -40000); //TOPLEFT
		}else if(bannerPosition == BannerPosition.up_right){
			AppLovin.ShowAd(-30000, -40000); //TOPRIGHT
		}

		return true;
		
	}
	
	/// <summary>
	/// Returns false and raises no event when no banner is flagged, so BannerHideEvent fires at
	/// most once per shown banner.
	/// </summary>
	public bool HideBanner(){
		
		if(isBannerShow){
			isBannerShow = false;
			
			AppLovin.HideAd();
			
			OnBannerHide();
			return true;
		}
		
		return false;
	}
	
	public bool IsAdShowed {
		get { return isAdShow; }
	}

	public bool IsBannerShowed {
		get{ return isBannerShow; }
	}
	
	public bool IsProviderEnable {
		get{ return isProviderEnable; }
		set{ isProviderEnable = value; }
	}
	
	public bool IsCached {
		get{ return isCached; }
	}
}
