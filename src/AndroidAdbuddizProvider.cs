using UnityEngine;
using System.Collections;

public class AndroidAdbuddizProvider : MonoBehaviour, IAdsProvider
{
	
	bool isAdShow = false;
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

	//ADBUDDIZ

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

	void InitEventHandlers(){

	}
	
	void didFailToLoadInterstitialEvent(string location){

		Logger.Log("didFailToLoadInterstitialEvent: " + location);

		if(isAdShow){
			OnAdFail();
		}

		isAdShow = false;

	}
	
	void didFinishInterstitialEvent(string location){

		Logger.Log("didFinishInterstitialEvent: " + location);
		
		if(isAdShow){
			OnEndOfAd();
		}

		isAdShow = false;

	}
	
	void didCacheInterstitialEvent(string location){

		Logger.Log("didCacheInterstitialEvent: " + location);

	}
	
	void didFailToLoadMoreAppsEvent(){
		
		Logger.Log("didFailToLoadMoreAppsEvent");
		
		if(isAdShow){
			OnEndOfMoreGames();
		}
		
		isAdShow = false;
		
	}
	
	void didFinishMoreAppsEvent(string param){

		Logger.Log("didFinishMoreAppsEvent: " + param);

		if(param == "click"){
			OnFalseBackFromBackground();
		}

		if(isAdShow){
			OnEndOfMoreGames();
		}
		
		isAdShow = false;

	}
	
	void didCacheMoreAppsEvent() {

		Logger.Log("didCacheMoreAppsEvent");

	}
	
	public void Initialize(Transform parent, string[] ids){

		Logger.Log("Start AdBuddiz Initialization");

		if(parent != null){
			transform.parent = parent;
		}
		
		GameObject listener = null;
		
		listener = new GameObject ("AdBuddizListener", typeof (AdBuddizListener));
		
		if(parent != null){ 
			listener.transform.parent = parent;
		}

		InitEventHandlers();

		Logger.Log("Finish AdBuddiz Initialization");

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
			
			Debug.Log("ShowAd AdBuddiz android");
			isAdShow = true;
#if !UNITY_EDITOR && UNITY_ANDROID
			AdBuddizBinding.showAd();
#endif

			StartCoroutine(instantFinish(false));
			return true;
		}
		
		return false;

	}

	/// <summary>
	/// Reports the end of the ad, or of more games when moreGames is set, five seconds after it was
	/// shown.
	/// </summary>
	IEnumerator instantFinish(bool moreGames){
		Logger.Log("Start InstantFinish");
		
		startAdTime = Time.realtimeSinceStartup;
		endAdTime = startAdTime + 5f;
		
		Logger.Log("instantFinish: TMP SOLUTION");

		while(Time.realtimeSinceStartup < endAdTime){
			yield return 0;
		}

		if(isAdShow && moreGames){
			OnEndOfMoreGames();
		}else if(isAdShow){
			OnEndOfAd();
		}

		isAdShow = false;
		
		Logger.Log("instantFinish: END");

		yield return false;
	}
	
	public bool ShowMoreGames(){

#if !UNITY_EDITOR && UNITY_ANDROID
		AdBuddizBinding.showAd();
#endif
		isAdShow = true;
		StartCoroutine(instantFinish(true));
		
		return true;
	}

	public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		return false;
	}

	public bool ShowBanner (BannerPosition bannerPosition)
	{
		return false;
	}

	public bool HideBanner()
	{
		return false;
	}
	
	public bool IsAdShowed {
		get { return isAdShow; }
	}
	
	public bool IsBannerShowed {
		get{ return false; }
	}

	public bool IsProviderEnable {
		get{ return isProviderEnable; }
		set{ isProviderEnable = value; }
	}
	
	public bool IsCached {
		get{ return isCached; }
	}
	
}
