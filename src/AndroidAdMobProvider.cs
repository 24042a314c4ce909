/*
 * Puts AdMob banners behind the IAdsProvider interface on Android; fullscreen ads and more games
 * are not offered, so GetAdTypes is empty and those calls return false. Initialize starts the
 * plugin and subscribes ShowBannerFail to its receive-failure event. That handler clears the
 * banner flag and raises BannerIsNotShownEvent. isCached is never set here, so IsCached stays
 * false.
 */
using UnityEngine;

public class AndroidAdMobProvider : MonoBehaviour, IAdsProvider
{
	bool isBannerShow = false;
	bool isCached;
	bool isProviderEnable = true;

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction ShowAdEvent;
	public event AdAction ShowMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	//ADMOB

	void OnEndOfAd(){

		if(EndOfAdEvent != null){
			EndOfAdEvent();
		}

	}

	void OnAdFail(){
		
		if(AdFailEvent != null){
			AdFailEvent();
		}
		
	}

	void OnEndOfMoreGames(){

		if(EndOfMoreGamesEvent != null){
			EndOfMoreGamesEvent();
		}

	}

	void OnShowAd(){
		
		if(ShowAdEvent != null){
			ShowAdEvent();
		}
		
	}

	void OnShowMoreGames(){
		
		if(ShowMoreGamesEvent != null){
			ShowMoreGamesEvent();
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

	/// <summary>
	/// Called by the plugin when an ad fails to arrive. It clears the flag so IsBannerShowed no
	/// longer reports a banner that never appeared.
	/// </summary>
	void ShowBannerFail(string error){

		isBannerShow = false;
		OnBannerNotShown();

	}

	/// <summary>
	/// ids must hold at least one element, because ids[0] is passed to the plugin's init. A null
	/// parent leaves the object where it is in the hierarchy.
	/// </summary>
	public void Initialize(Transform parent, string[] ids){

		Logger.Log("Start AdMob Initialization");

		if(parent != null){
			transform.parent = parent;
		}

		AdMobAndroid.init(ids[0]);

		// Each call to Initialize adds another subscription, so calling it twice makes one failure
		// raise BannerIsNotShownEvent twice.
		AdMobAndroidManager.failedToReceiveAdEvent += ShowBannerFail;

		if(Logger.DEBUG){
			AdMobAndroid.setTestDevices((new string[] {SystemInfo.deviceUniqueIdentifier }));
			Logger.Log("TEST DEVICE ON");
		}

		Logger.Log("Finish AdMob Initialization");

	}

	public void Initialize(string[] ids){
		Initialize(null, ids);
	}
	
	public AdType[] GetAdTypes(){
		return new AdType[]{};
	}
	
	public bool ShowAd(){
		return false;
	}
	
	public bool ShowAd(AdType type){
		
		return false;
		
	}
	
	public bool ShowMoreGames(){

		return false;

	}
	
	public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		
		// suggestedSize is never applied, so a caller that requires that exact size gets false and
		// no banner is created.
		if(showOnlyInSuggestedSize){
			return false;
		}
		
		return ShowBanner(bannerPosition);
		
	}
	
	public bool ShowBanner (BannerPosition bannerPosition)
	{
		
		// The flag is set before any placement matches. A position outside the six handled values
		// creates no banner but still returns true.
		isBannerShow = true;
		
		AdMobAndroidAd bannerSize;
		
		if(PluginManager.GetLocalParameter("isLandscape") == "YES"){
			bannerSize = AdMobAndroidAd.BANNER;
		}else{
			bannerSize = AdMobAndroidAd.BANNER;
		}
		
		if(bannerPosition == BannerPosition.bottom_center){
			AdMobAndroid.createBanner(bannerSize, AdMobAdPlacement.BOTTOM_CENTER);
		}else if(bannerPosition == BannerPosition.bottom_left){
			AdMobAndroid.createBanner(bannerSize, AdMobAdPlacement.BOTTOM_LEFT);
		}else if(bannerPosition == BannerPosition.bottom_right){
			AdMobAndroid.createBanner(bannerSize, AdMobAdPlacement.BOTTOM_RIGHT);
		}else if(bannerPosition == BannerPosition.up_center){
			AdMobAndroid.createBanner(bannerSize, AdMobAdPlacement.TOP_CENTER);
		}else if(bannerPosition == BannerPosition.up_left){
			AdMobAndroid.createBanner(bannerSize, AdMobAdPlacement.TOP_LEFT);
		}else if(bannerPosition == BannerPosition.up_right){
			AdMobAndroid.createBanner(bannerSize, AdMobAdPlacement.TOP_RIGHT);
		}
	
		return true;
		
	}
	
	/// <summary>
	/// Destroys the banner and raises BannerHideEvent even when no banner was showing.
	/// </summary>
	public bool HideBanner(){
		
		AdMobAndroid.destroyBanner();
		OnBannerHide();
		isBannerShow = false;
		return true;
	}

	public bool IsAdShowed {
		get { return false; }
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
