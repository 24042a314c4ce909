/*
 * Drives Burstly interstitials and banners through IAdsProvider. Initialize creates one
 * interstitial placement, "Interestitial", and two banner placements, "Banner_UP" and
 * "Banner_DOWN", so it must run before any show call. The plugin reports back by calling
 * BurstlyCallback with "placement|code" strings. That method clears isAdShow or isBannerShow and
 * raises the matching event. The fields are protected so that subclasses share the same state.
 */
using UnityEngine;

public class AndroidBurstlyProvider : MonoBehaviour, IAdsProvider
{
	protected bool isAdShow = false;
	protected bool isBannerShow = false;
	protected bool isBannerRecived = false;
	protected bool isCreatedBanner = false;
	protected string[] ids;
	protected string idBanner;
	protected IOSDeviceType deviceType;
	bool isCached;
	protected bool isProviderEnable = true;
	
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction BannerHideEvent;
	public event AdAction BannerIsNotShownEvent;

	/// <summary>
	/// Messages arrive as "placement|code", e.g. "Interestitial|128". Messages with fewer than two
	/// parts are only logged. Placement names must match those created in Initialize, spelling
	/// included; both banner placements, "Banner_UP" and "Banner_DOWN", start with "Banner".
	/// </summary>
	public void BurstlyCallback (string message) {

		Logger.Log("Burstly Callback :: " + message);
		
		// "|"[0] is the char '|'. For example, "Banner_UP|2" splits into ["Banner_UP", "2"].
		string[] parts = message.Split("|"[0]);

		if(parts.Length >= 2){

			if(parts[0].StartsWith("Banner")){

				if(parts[1] == "2" && isBannerShow){//– banner was not received

					isBannerShow = false;

					OnBannerNotShown();

				}else if(parts[1] == "32"){//– banner rendering was sucessful
					
					Logger.Log("BURSTLY SHOW BANNER");
					
				} 

			}else if(parts[0] == "Interestitial"){

				if(parts[1] == "2" && isAdShow){//– interstitial was not recived
					
					isAdShow = false;
					OnAdFail();

				}else if(parts[1] == "16"){//– recived an interstetial ad cilck
					
					isAdShow = false;
					OnEndOfAd();
					
				}else if(parts[1] == "32"){
					
					Logger.Log("BURSTLY SHOW INTERESTITIAL");
					
				}

				// The message passes through both chains. For code "2", the first chain has
				// already cleared isAdShow, so AdFailEvent is raised only once.
				if(parts[1] == "2" && isAdShow){//– interstitial was not recived
					
					isAdShow = false;
					OnAdFail();

				}else if(parts[1] == "4"){
					
					isAdShow = false;
					OnEndOfAd();

					Logger.Log("Burstly was closed");

				}else if(parts[1] == "8"){//– interstitial ad had been closed due to leaving application (ad click-through)
					
					isAdShow = false;
					OnEndOfAd();
					
					Logger.Log("Burstly was closed");

				}else if(parts[1] == "128"){//– user closed interstitial ad
					
					isAdShow = false;
					OnEndOfAd();
					
					Logger.Log("Burstly was closed");
					
				}else if(parts[1] == "1"){//– an ad is loaded and will activate immediately
					
					Logger.Log("BURSTLY SHOW INTERESTITIAL");
					
				}

			}

		}
		
		
	}

	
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

	void CreateBanner(BannerPosition position){

		// Picks 728x90 when deviceType is ipad or ipad3, and 320x50 otherwise.
		if(deviceType == IOSDeviceType.ipad || deviceType == IOSDeviceType.ipad3){

			CreateBanner(position, new Vector2(728, 90));

		}else{

			CreateBanner(position, new Vector2(320, 50));

		}

	}

	void CreateBanner(BannerPosition position, Vector2 size){

		BurstlyAds.removeBannerFromView("Banner");

		// Left, right and centre positions on the same edge all use the same placement. Its place
		// on screen was fixed when Initialize created it.
		if(position == BannerPosition.bottom_center || position == BannerPosition.bottom_left || position == BannerPosition.bottom_right){

			BurstlyAds.showAd("Banner_DOWN");

			BurstlyAds.addBannerToView("Banner_DOWN");
			BurstlyAds.cacheAd("Banner_DOWN");
		}else{

			BurstlyAds.showAd("Banner_UP");
			
			BurstlyAds.addBannerToView("Banner_UP");
			BurstlyAds.cacheAd("Banner_UP");
		}

		isBannerShow = true;

		Logger.Log("CREATE BANNER");
	}

	Vector2 GetXCODEResolution() {
		float height = 0;
		float width = 0;
		width = Screen.width;
		height = Screen.height;
		return new Vector2 (width, height);
	}

	/// <summary>
	/// ids needs at least four elements, because indexes 0, 1 and 3 are read.
	/// </summary>
	public void Initialize(Transform parent, string[] ids){
		
		Logger.Log("Start Burstly Initialization");

		if(parent != null){
			transform.parent = parent;
		}
		
		// The name must equal the one passed to setCallbackGameObjectName below, or plugin
		// callbacks will not find this object.
		gameObject.name = "BurstlyProvider";
		
		BurstlyAds.setCallbackGameObjectName("BurstlyProvider");
		BurstlyCurrency.setCallbackGameObjectName("BurstlyProvider");
		
		BurstlyAds.createInterstitialPlacement("Interestitial", ids[0], ids[3]);
		BurstlyAds.cacheAd("Interestitial");
		
		Logger.Log("Screen_width: " + Screen.width + " Screen_height" + Screen.height);

		// With a 1080x1920 screen, the banners sit at x = 300, with y = 0 for the top one and y =
		// 1845 for the bottom one.
		BurstlyAds.createBannerPlacement("Banner_UP", ids[0], ids[1], Screen.width / 2 - 240, 0, 320, 50);
		BurstlyAds.createBannerPlacement("Banner_DOWN", ids[0], ids[1], Screen.width / 2 - 240, Screen.height - 75, 320, 50);
		
		BurstlyAds.cacheAd("Banner");

		this.ids = ids;
		idBanner = ids[1];

		Logger.Log("End Burstly Initialization");

	}
	
	public void Initialize(string[] ids){
		Initialize(null, ids);
	}

	public AdType[] GetAdTypes(){
		return new AdType[]{AdType.fullscreen};
	}
	
	/// <summary>
	/// Returns true regardless of the result of the call.
	/// </summary>
	public bool ShowAd(){
		
		ShowAd(AdType.fullscreen);

		return true;
	}
	
	public bool ShowAd(AdType type){
		
		if(type == AdType.fullscreen){

			BurstlyAds.showAd("Interestitial");
			BurstlyAds.cacheAd("Interestitial");

			isAdShow = true;
			return true;
		}
		
		return false;
		
	}
	
	public bool ShowMoreGames(){
		return false;
	}

	public bool ShowBanner (BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
	{
		
		// suggestedSize is halved; for example, (640, 100) becomes (320, 50).
		CreateBanner(bannerPosition, suggestedSize / 2.0f);

		return true;
		
	}

	public bool ShowBanner (BannerPosition bannerPosition)
	{

		CreateBanner(bannerPosition);

		BurstlyAds.showAd("Banner");
		BurstlyAds.addBannerToView("Banner");
		BurstlyAds.cacheAd("Banner");

        return true;
	}

	/// <summary>
	/// Both banner placements are removed, whichever was shown, and BannerHideEvent is raised even
	/// if no banner was up.
	/// </summary>
	public bool HideBanner(){

		Logger.Log("Burstly HideBanner");

		isBannerShow = false;

		BurstlyAds.removeBannerFromView("Banner_UP");
		BurstlyAds.removeBannerFromView("Banner_DOWN");

		OnBannerHide();
		return true;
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
