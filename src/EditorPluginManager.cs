/*
 * Runs the platform plugin manager inside the Unity Editor. Most store, leaderboard, achievement
 * and mail calls only log, and several report success at once. Initialize reads an editor config
 * file into the inherited settings and builds a dictionary of ad provider objects keyed by short
 * tags. Ad and banner requests then look up their provider by the Ad's Name. Inherited fields such
 * as bannerShowed, adsProviders and lastBannerParameters carry banner state between ShowBanner,
 * TryShowBanner and the provider callbacks. Popups and prompts are stored in fields and drawn by
 * OnGUI on later frames, which calls the base result handlers when a button is pressed.
 */
#region using derectives

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class EditorPluginManager : PlatformPluginManager
{
	#region cached values for showing ad

	/// <summary>
	/// Last ad that a provider reported as shown by TryShowAd or TryShowMoreGames.
	/// </summary>
	protected Ad actualAd;

	/// <summary>
	/// Last banner that TryShowBanner displayed; HideBanner and the ad methods look up its provider
	/// by its Name.
	/// </summary>
	protected Ad actualBanner;

	#endregion

	#region values for editor alert and prompt

	/// <summary>
	/// promptActive and alertActive tell OnGUI which dialog to draw; its button handlers clear
	/// them.
	/// </summary>
	private bool promptActive = false;

	private bool alertActive = false;

	/// <summary>
	/// Shared by popup and prompt, so a later ShowPopup or ShowPrompt call overwrites the text of
	/// an earlier one.
	/// </summary>
	private string title = string.Empty;

	private string message = string.Empty;

	private string[] buttons = null;

	private string[] placeholders = null;

	#endregion

	#region callbacks

	new static AdAction bd;

	#endregion

	public EditorPluginManager() : base()
	{
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public override bool IsSocialGamingSignedIn ()
	{
		return true;
	}

	#region IPluginManager methods

	/// <summary>
	/// The config is read and the provider dictionary is filled before base.Initialize runs. The
	/// ready handler turns doubleAdsOn off whenever PluginManagerIsReadyEvent fires.
	/// </summary>
	public override void Initialize ()
	{
		Logger.Log("initialize editor");
		InitParams();
		InitProviders();

		PluginManager.PluginManagerIsReadyEvent += () =>  {
			doubleAdsOn = false;
		};

		base.Initialize();
	}

	public override void ShowBanner (BannerParameters bannerParameters)
	{
		base.ShowBanner(bannerParameters);

		// Tries banners in sequence order until one shows, and the counter bounds the retries.
		// With a sequence Count of 3, retries continue while tryCount is 0 to 3, giving at most 5
		// calls to TryShowBanner before the break.
		if (IsShowingBannerPossible()) {
			Ad banner = bannerSequence.GetNextAd();
			int tryCount = 0;
			while (!TryShowBanner(banner, bannerParameters)) {
				// second check for cycling
				if (tryCount > bannerSequence.Count) break;

				banner = bannerSequence.GetNextAd();
				tryCount++;
			}
		}

		// Stored even when nothing was shown, so OnBannerIsNotShown can retry with the same
		// parameters.
		lastBannerParameters = bannerParameters;
	}

	public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters) {
		Logger.Log("ShowBannerWithVariant IS NOT IMPLEMENTED FOR EDITOR");
		ShowBanner(bannerParameters);
	}

	public override void HideBanner ()
	{
		base.HideBanner();

		// Without providers or a recorded banner name there is nothing to hide; the base call has
		// already run.
		if (adsProviders == null || string.IsNullOrEmpty(actualBanner.Name)) {
			return;
		}
		
		if (!adsProviders.ContainsKey(actualBanner.Name)) {
			return;
		}
		
		adsProviders[actualBanner.Name].HideBanner();
	}

	public override void BlockAllAds ()
	{
		base.BlockAllAds();
	}

	public override void UnlockAllAds ()
	{
		base.UnlockAllAds();
	}

	protected override bool TryShowAd (Ad ad)
	{
		// A visible banner is hidden through its own provider before the fullscreen ad. ad.Name
		// must be a key of adsProviders, since the dictionary indexer throws on a missing key.
		if (bannerIsVisible && bannerShowed) {
			adsProviders[actualBanner.Name].HideBanner();
		}
		
		bool shown = adsProviders[ad.Name].ShowAd();
		if (shown)
			actualAd = ad;
		
		return shown;
	}

	public override void ShowLeaderboard (string leaderboardId, LeaderboardTimeScope timeScope)
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
	}

	public override void ShowLeaderboards (LeaderboardTimeScope timeScope)
	{
		Logger.Log("ShowLeaderboards NOT IMPLEMENTED FOR EDITOR");
	}
	
	public override bool IsAchievementReached(string achievementId){
		Logger.Log("IsAchievementReached NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	public override void ReportAchievement (string achievementId, float percent)
	{
		Logger.Log("ShowLeaderboards NOT IMPLEMENTED FOR ANDROID");
	}
	
	public override void ResetAchievements ()
	{
		Logger.Log("ResetAchievements NOT IMPLEMENTED FOR ANDROID");
	}
	
	public override void ShowAchievements ()
	{
		Logger.Log("ShowAchievements NOT IMPLEMENTED FOR ANDROID");
	}

	protected override bool TryShowMoreGames (Ad ad)
	{
		if (bannerIsVisible && bannerShowed){
			adsProviders[actualBanner.Name].HideBanner();
		}
		
		bool shown = adsProviders[ad.Name].ShowMoreGames();
		if (shown)
			actualAd = ad;
		
		return shown;
	}

	public override void ReportScore (int score, string leaderboardId)
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
	}

	public override void GetWorldRank (string leaderboard)
	{
		Debug.LogWarning("GetWorldRank NOT IMPLEMENTED FOR EDITOR");
		// Reports a fixed rank of "100" through the success handler instead of querying any
		// service.
		OnGetWorldRankSucesfull("100");
	}

	public override string GetGameCenterPlayerName()
	{
		Debug.LogWarning("GetGameCenterPlayerName NOT IMPLEMENTED FOR ANDROID");
		return string.Empty;
	}

	#endregion

	#region IInappEnabler methods

	public override void InitInapps (string[] keys)
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
	}

	public override void BuyInapp (string key)
	{
		// Purchases are kept in PlayerPrefs: buying "coins" sets Inapp_coins_bought to 1 and
		// reports success at once. IsInappBought reads the same key with default 0, so the flag
		// persists between play sessions.
		PlayerPrefs.SetInt("Inapp_" + key + "_bought", 1);
		OnPurchaseSucesfull(key);
	}

	public override bool IsInappBought(string key)
	{
		return PlayerPrefs.GetInt("Inapp_" + key + "_bought", 0) == 1 ? true : false;
	}

	#endregion

	#region IRateVersionManager methods

	public override void DisplayAppInStore (string appId)
	{
		Logger.Log("DisplayAppInStore NOT IMPLEMENTED FOR EDITOR");
	}

	#endregion

	#region IRestorableInappManager methods

	public override void RestoreInapps ()
	{
		Debug.LogWarning("NOT IMPLEMENTED FOR EDITOR");
		// Reports restore success at once without restoring anything.
		OnRestoreInappsSuccesssfull();
	}

	#endregion

	#region IPlatformUtillities methods

	public override void ShowPopup (string title, string message, string[] buttons)
	{
		// Only stores the dialog; OnGUI draws it on following frames and the result arrives
		// through OnPopupClick.
		alertActive = true;
		this.title = title;
		this.message = message;
		this.buttons = buttons;
	}

	public override void ShowPrompt (string title, string message, string[] placeHolders, bool autocomplete)
	{
		// autocomplete is ignored. placeholders become the initial text of the fields OnGUI draws
		// and are overwritten by the user's edits.
		promptActive = true;
		this.title = title;
		this.message = message;
		this.placeholders = placeHolders;
	}

	public override void ShowUpdatePopup() 
	{
		// Completion is reported at once, before the log line.
		OnUpdatePopupFinnished();
		Logger.Log("UPDATE POPUP FOR EDITOR IS NOT IMPLEMENTED");
	}

	public override bool ShowMailComposer (string toAddress, string subject, string text, bool isHTML)
	{
		Debug.LogWarning("ShowMailComposer IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	public override bool ShowMailComposerWithAttachment (string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		Debug.LogWarning("ShowMailComposerWithAttachment IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	#endregion
	
	#region IPlatformMarketAPI methods
	
	public override string GetInappPrice (string key, bool getFormattedPrice, out string priceSymbol)
	{
		priceSymbol = string.Empty;
		Debug.LogWarning("GetInappPrice IS NOT IMPLEMENTED FOR EDITOR");
		return "0";
	}
	
	public override string GetAppLink ()
	{
		Debug.LogWarning("GetAppLink IS NOT IMPLEMENTED FOR EDITOR");
		return string.Empty;
	}
	
	#endregion
	
	#region IRevokerPPAds methods
	
	public override bool LaunchPropeller ()
	{
		Debug.LogWarning("LaunchPropeller IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}

	public override bool LaunchPropellerAferMatch (int score)
	{
		Debug.LogWarning("LaunchPropellerAferMatch IS NOT IMPLEMENTED FOR EDITOR");
		return false;
	}
	
	#endregion
	
	#region IRevokerPPChallenge methods
	
	public override void GetChallengeCounts()
	{
		Debug.LogWarning("GetChallengeCounts IS NOT IMPLEMENTED FOR EDITOR");
	}

	#endregion

	public void OnBannerHide()
	{
		// Subscribed to each tag provider's BannerHideEvent in InitProvider, so once a banner is
		// hidden IsShowingBannerPossible no longer refuses on bannerShowed.
		bannerShowed = false;
	}

	public void OnBannerIsNotShown()
	{
		// The flag must be cleared first: IsShowingBannerPossible refuses while bannerShowed is
		// true, so the retry with lastBannerParameters would otherwise show nothing.
		bannerShowed = false;
		ShowBanner(lastBannerParameters);
	}

	public bool TryShowBanner(Ad banner, BannerParameters bannerParameters)
	{
		// An unknown provider name counts as a failed attempt, letting ShowBanner move on to the
		// next banner.
		if (!adsProviders.ContainsKey(banner.Name)){
			return false;
		}
		
		// Chooses the provider overload that takes a suggested size when extra parameters are
		// present.
		if (bannerParameters.haveAdditionalParameters) {
			if (!adsProviders[banner.Name].ShowBanner(bannerParameters.position, bannerParameters.aditinalParameters.suggestedSize, bannerParameters.aditinalParameters.showOnlyInSuggestedSize))
				return false;
		}
		else if (!adsProviders[banner.Name].ShowBanner(bannerParameters.position))
			return false;

		// State is updated only after a provider accepted the banner.
		bannerShowed = true;
		actualBanner = banner;
		return true;
	}

	public bool IsShowingBannerPossible()
	{
		// The checks run in this order, and the first that blocks logs its reason and returns
		// false. True comes only when no banner is up, no ad or more-games screen is shown, ads
		// are not blocked, the game center view is closed and no purchase is running.
		if (bannerShowed){
			Logger.Log("Now banner is showed, we will dont show same banner twice");
			return false;
		}
		
		if (adShowed.IsBlocked || moreGamesShowed){
			Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed wait before showing banner");
			return false;
		}
		
		if (blockAllAds){
			Logger.Log("Now all ads are blocked, we must wait before showing banner");
			return false;
		}
		
		if (gameCenterDisplayed){
			Logger.Log("Now GameCenter is displayed must wait some time before showing banner");
			return false;
		}
		
		if (buyingInAppInProgress){
			Logger.Log("Now Buying of InApp is in progress  must wait some time before showing banner");
			return false;
		}
		
		return true;
	}


	private void InitProviders()
	{
		// Replaces any earlier dictionary. Dictionary.Add throws on a duplicate key, so every tag
		// added below must be distinct.
		adsProviders = new  Dictionary<string, IAdsProvider>();
		
		// creating instances of Valvitix Ad Providers
		InitProvider("AM", ValvitixBanner.InterestitialProvider.AM, adsProviders);
		InitProvider("RM", ValvitixBanner.InterestitialProvider.RM, adsProviders);
		InitProvider("CB", ValvitixBanner.InterestitialProvider.CB, adsProviders);
		InitProvider("PH", ValvitixBanner.InterestitialProvider.PH, adsProviders);
		InitProvider("IA", ValvitixBanner.InterestitialProvider.IA, adsProviders);
		InitProvider("MP", ValvitixBanner.InterestitialProvider.MP, adsProviders);
		InitProvider("MM", ValvitixBanner.InterestitialProvider.MM, adsProviders);
		InitProvider("BP", ValvitixBanner.InterestitialProvider.BP, adsProviders);
        InitProvider("AL", ValvitixBanner.InterestitialProvider.AL, adsProviders);
		
		//creatig instance of fast revmob provider
		
		GameObject fastRmObject = new GameObject ("FastRevMobProvider" , typeof(IOSFastRevmobProvider));
		// Created directly rather than through InitProvider. It gets touch enable and disable
		// handlers but no banner hide or not-shown handlers.
		adsProviders.Add("FRM", fastRmObject.GetComponent<IOSFastRevmobProvider>());
		
		adsProviders["FRM"].Initialize(this.transform, null);
		adsProviders["FRM"].EndOfAdEvent += EndOfAd;
		// An empty handler is attached, so raising this event triggers no behaviour here.
		adsProviders["FRM"].FalseBackFromBackgroundEvent += () => {}; 
		(adsProviders["FRM"] as IOSFastRevmobProvider).DisableAllTouchesEvent += OnDisableAllTouches;
		(adsProviders["FRM"] as IOSFastRevmobProvider).EnableAllTouchesEvent += OnEnableAllTouches;
	}

	/// <summary>
	/// The adsProviders parameter hides the field of the same name; the only caller passes that
	/// field, so both refer to one dictionary.
	/// </summary>
	private void InitProvider(string tag, ValvitixBanner.InterestitialProvider providerName, Dictionary<string, IAdsProvider> adsProviders)
	{
		// Passing the component type to the GameObject constructor creates the object with it
		// attached. ProviderName is set before Initialize, and the provider is parented under this
		// object's transform.
		GameObject valvitixProviderGameObject = new GameObject(tag + "Provider" , typeof(ValvitixAdsProvider));
		adsProviders.Add(tag, valvitixProviderGameObject.GetComponent<ValvitixAdsProvider>());
		
		ValvitixAdsProvider provider = valvitixProviderGameObject.GetComponent<ValvitixAdsProvider>();
		provider.ProviderName = providerName;
		
		adsProviders[tag].Initialize(this.transform, null);
		adsProviders[tag].EndOfAdEvent += EndOfAd;
		adsProviders[tag].BannerIsNotShownEvent += OnBannerIsNotShown;
		adsProviders[tag].BannerHideEvent += OnBannerHide;
	}

	private void InitParams()
	{
		// The config is loaded by asset path; if it is missing, the method returns early and the
		// settings and localParameters stay as they were.
		TextAsset plistFile = (TextAsset)Resources.LoadAssetAtPath("Assets/Editor/PluginManager/Editor/editorConfig.xml", typeof(TextAsset));
		if (plistFile == null){
			Debug.Log("LOL not exists");
			return;
		}
		Dictionary<string, string> plist = PlistSimpleReader.LoadPlist(plistFile.text);
		
		// Application.Quit is ignored in the Editor, so after a parse failure execution continues
		// and localParameters is still filled.
		if (!ParsePlist(plist)){
			Debug.LogError("ERROR WHILE PARSING PLIST : " + PlistAndAppVerReader.GetBundleIdentifier() + ".plist , check this plist, you must add this to xcode manualy, but this is in xcode catalog");
			Application.Quit();
		}
		Logger.Log("Initialization params from plist");
		
		// Created anew on each call, replacing any earlier entries.
		localParameters = new Dictionary<string, string>();
		localParameters.Add("TEST_INAPP", "RAZ_DWA_TRZY_JESTEM_INAPPEM_JAK TY");
	}
	
	private void OnGUI()
	{
		// Runs on every GUI event, so the dialog stays up until a button clears its flag. When
		// both flags are set, only the alert buttons are drawn.
		if (promptActive || alertActive){
			GUI.Box(new Rect(Screen.width*0.25f, Screen.height*0.25f, Screen.width*0.5f, Screen.height*0.5f), title);
			GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.35f, Screen.width*0.4f, Screen.height*0.1f), message);
			
			if (alertActive){
				// Buttons share 40% of the screen width, starting at 30%. With 2 buttons each is
				// 0.2 wide and placed at 0.3 and 0.5. An empty array draws no button, leaving
				// alertActive set.
				float width = 0.4f/buttons.Length;
				for (int i = 0; i != buttons.Length; i++){
					if (GUI.Button(new Rect(Screen.width*(0.3f+i*width), 
					                        Screen.height*0.5f, 
					                        Screen.width*width , 
					                        Screen.height*0.1f), buttons[i])) {
						alertActive = false;
						// The flag is cleared before the callback, so a handler that calls
						// ShowPopup again opens a new alert.
						OnPopupClick(buttons[i]);
					}
				}
			}
			else if (promptActive){
				float width = 0.4f/placeholders.Length;
				for (int i = 0; i != placeholders.Length; i++){
					// Writing the field result back into placeholders keeps the typed text across
					// GUI calls.
					placeholders[i] = GUI.TextField(new Rect(Screen.width*(0.3f+i*width), 
					                        Screen.height*0.5f, 
					                        Screen.width*width , 
					                        Screen.height*0.1f), placeholders[i]);
				}

				if (GUI.Button(new Rect(Screen.width*0.3f, 
				                        Screen.height*0.6f, 
				                        Screen.width*0.18f , 
				                        Screen.height*0.1f), "OK")) {
					promptActive = false;
					// Only one or two fields produce a result; with any other count, OK just
					// closes the prompt.
					if (placeholders.Length == 1)
						OnPromptFinished(placeholders[0]); 
					else if (placeholders.Length == 2)
						OnPromptFinished(placeholders[0], placeholders[1]);
				}
				
				if (GUI.Button(new Rect(Screen.width*0.52f, 
				                        Screen.height*0.6f, 
				                        Screen.width*0.18f , 
				                        Screen.height*0.1f), "CANCEL")) {
					promptActive = false;
					OnPromptCancelled();
				}
			}
		}
	}
	
	private bool ParsePlist(Dictionary<string, string> plist)
	{
		// The app version is read first, independent of the config contents.
		actualVersion = string.Empty + PlistAndAppVerReader.GetAppVersion();
		actualVersionParts = ParseVersion(actualVersion);
		Logger.Log("ACTUAL VERSIN IS " + actualVersion);
		
		// Keys are read in order, and the first that fails stops parsing and leaves the later
		// settings unset. The debug value is written straight into Logger.DEBUG.
		if (!TryParseBool(plist, "debug", out Logger.DEBUG))
			return false;
		if (!TryParseBool(plist, "isLandscape", out isLandscape))
			return false;
		if (!TryParseFloat(plist, "xmlUpdateInterval_hours", out xmlUpdateIntervalHours))
			return false;
		if (!TryGetString(plist, "xmlUrl", out xmlUrl))
			return false;
		return true;
	}
}
