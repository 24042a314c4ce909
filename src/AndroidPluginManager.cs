using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Android plugin manager.
/// </summary>
public class AndroidPluginManager : PlatformPluginManager 
{
	/// <summary>
	/// The provider key dictionary.
	/// </summary>
	protected Dictionary<string, string[]> providerKey;

	/// <summary>
	/// The etcetera provider.
	/// </summary>
	protected AndroidEtceteraProvider etcetera;

	/// <summary>
	/// The game center provider.
	/// </summary>
	protected AndroidGPSProvider gameCenter;

	/// <summary>
	/// The store kit provider.
	/// </summary>
	protected AndroidIABProvider storeKit;

	/// <summary>
	/// The background semafor.
	/// </summary>
	protected Semafor backgroundSemafor;

	/// <summary>
	/// The actual ad.
	/// </summary>
	protected Ad actualAd;

	/// <summary>
	/// The actual more games.
	/// </summary>
	protected Ad actualMoreGames;

	/// <summary>
	/// The actual banner.
	/// </summary>
	protected Ad actualBanner;

	/// <summary>
	/// Gets the inapp price.
	/// </summary>
	/// <returns>The inapp price.</returns>
	/// <param name="key">Key.</param>
	/// <param name="getFormattedPrice">If set to <c>true</c> get formatted price.</param>
	/// <param name="priceSymbol">Price symbol.</param>
	public override string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
        return storeKit.GetInappPrice(key, getFormattedPrice, out priceSymbol);
	}

	/// <summary>
	/// Gets the app link.
	/// </summary>
	/// <returns>The app link.</returns>
	public override string GetAppLink()
	{
		return "market://details?id=" + appId;
	}

	/// <summary>
	/// Determines whether this instance is social gaming signed in.
	/// </summary>
	/// <returns><c>true</c> if this instance is social gaming signed in; otherwise, <c>false</c>.</returns>
	public override bool IsSocialGamingSignedIn()
	{
		return gameCenter.IsSignedIn();
	}

	/// <summary>
	/// Tries the get inapp key.
	/// </summary>
	/// <returns><c>true</c>, if get inapp key was tryed, <c>false</c> otherwise.</returns>
	/// <param name="inapp">Inapp.</param>
	/// <param name="key">Key.</param>
	private bool TryGetInappKey(string inapp, out string key)
	{
		// A null key means the inapp tag is missing from the local parameters file. The caller
		// gets false and key stays null.
		key = PluginManager.GetLocalParameterKey(inapp);

		if(key == null)
		{
			Logger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
			return false;
		}

		return true;
	}

	void Start ()
	{

	}
	
	void Update () 
	{

	}

    /// <summary>
    /// The initialize event..
    /// </summary>
    public override void Initialize()
    {
        // Created before InitPlist because ParsePlist fills it. InitProviders then indexes it by
        // provider code, so the plist must be read before the providers are built.
        providerKey = new Dictionary<string, string[]>();

        Logger.Log("initialize android");
        InitPlist();

        // Must exist before InitProviders. Almost every provider's FalseBackFromBackgroundEvent is
        // wired to BlockBackFromBackground, which calls Block on this semafor.
        backgroundSemafor = new Semafor();

        InitProviders();

        // The base initialization runs last, after the local parameters and all providers are in
        // place.
        base.Initialize();
    }


	/// <summary>
	/// Shows the banner.
	/// </summary>
	/// <param name="bannerParameters">Banner parameters.</param>
	public override void ShowBanner(BannerParameters bannerParameters)
	{
		Logger.Log("Android ShowBanner");

        base.ShowBanner(bannerParameters);

		if(IsShowingBannerPossible())
		{
			Ad ad = bannerSequence.GetNextAd();
			int i = 0;

			// Walks the banner sequence until one provider shows a banner. The first ad is tried,
			// then the loop breaks once i exceeds Count. That allows at most Count + 2 attempts:
			// with Count = 3, five ads are tried.
			while(!TryShowBanner(ad, bannerParameters))
			{
				if(i > bannerSequence.Count)
				{
					break;
				}

				ad = bannerSequence.GetNextAd();
				i++;
			}
		}

		// Stored even when no banner was shown, so OnBannerIsNotShown and the retry coroutine can
		// repeat the request with the same parameters.
		lastBannerParameters = bannerParameters;
	}

	public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
	{
		// The variant is ignored; the call falls back to a plain ShowBanner.
		Logger.Log ("ShowBannerWithVariant IS NOT IMPLEMENTED FOR ANDROID");
		ShowBanner (bannerParameters);
	}
	
	/// <summary>
	/// Hides the banner.
	/// </summary>
	public override void HideBanner()
	{
		base.HideBanner();
		
		// Returns early when no banner name is recorded or its provider was never registered, for
		// example one skipped at init because of empty keys.
		if(adsProviders == null || string.IsNullOrEmpty(actualBanner.Name))
		{
			return;
		}
		
		if(!adsProviders.ContainsKey(actualBanner.Name))
		{
			return;
		}
		
		adsProviders[actualBanner.Name].HideBanner();
	}
	
	/// <summary>
	/// Blocks all ads.
	/// </summary>
	public override void BlockAllAds()
	{
		base.BlockAllAds();
	}

	/// <summary>
	/// Unlocks all ads.
	/// </summary>
	public override void UnlockAllAds()
	{
		base.UnlockAllAds();
	}

	/// <summary>
	/// Tries the show ad.
	/// </summary>
	/// <returns><c>true</c>, if show ad was tryed, <c>false</c> otherwise.</returns>
	/// <param name="ad">Ad.</param>
	protected override bool TryShowAd(Ad ad)
	{
		// ad.Name must be a key of adsProviders; the dictionary indexer throws
		// KeyNotFoundException otherwise. Unlike TryShowBanner, there is no ContainsKey guard
		// here.
		return adsProviders[ad.Name].ShowAd();
	}

	/// <summary>
	/// Tries the show more games.
	/// </summary>
	/// <returns><c>true</c>, if show more games was tryed, <c>false</c> otherwise.</returns>
	/// <param name="ad">Ad.</param>
	protected override bool TryShowMoreGames(Ad ad)
	{
		// Same precondition as TryShowAd: ad.Name must be a registered provider key.
		return adsProviders[ad.Name].ShowMoreGames();
	}

	/// <summary>
	/// Shows the leaderboard.
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="timeScope">Time scope.</param>
	public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		if(IsShowingLeaderboardPossible())
		{
			// The banner is hidden before the leaderboard overlay opens.
			if(bannerIsVisible && bannerShowed)
			{
				adsProviders[actualBanner.Name].HideBanner();
			}

			gameCenter.ShowLeaderboard(leaderboardId, timeScope);
			gameCenterDisplayed = true;
		}
	}

	/// <summary>
	/// Shows the leaderboards.
	/// </summary>
	/// <param name="timeScope">Time scope.</param>
	public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		if(IsShowingLeaderboardPossible())
		{
			if(bannerIsVisible && bannerShowed)
			{
				adsProviders[actualBanner.Name].HideBanner();
			}

			gameCenter.ShowLeaderboards(timeScope);
			gameCenterDisplayed = true;
		}
	}

	/// <summary>
	/// Determines whether this instance is achievement done the specified achievementId.
	/// </summary>
	/// <returns><c>true</c> if this instance is achievement done the specified achievementId; otherwise, <c>false</c>.</returns>
	/// <param name="achievementId">Achievement identifier.</param>
	public override bool IsAchievementReached(string achievementId)
	{
		return gameCenter.IsAchievementReached(achievementId);
	}

	/// <summary>
	/// Reports the achievement.
	/// </summary>
	/// <param name="achievementId">Achievement identifier.</param>
	/// <param name="percent">Percent.</param>
	public override void ReportAchievement (string achievementId, float percent)
	{
		gameCenter.ReportAchievement(achievementId, percent);
	}

	/// <summary>
	/// Resets the achievements.
	/// </summary>
	public override void ResetAchievements()
	{
		gameCenter.ResetAchievements();
	}

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public override void ShowAchievements ()
	{
		if(IsShowingLeaderboardPossible())
		{
			if(bannerIsVisible && bannerShowed)
			{
				adsProviders[actualBanner.Name].HideBanner();
			}

			gameCenter.ShowAchievements();
			gameCenterDisplayed = true;
		}
	}

	/// <summary>
	/// Reports the score.
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	public override void ReportScore(int score, string leaderboardId)
	{
		gameCenter.ReportScore(score, leaderboardId);
	}

	/// <summary>
	/// Gets the world rank.
	/// </summary>
	/// <param name="leaderboard">Leaderboard.</param>
	public override void GetWorldRank(string leaderboard)
	{
		gameCenter.GetWorldRank(leaderboard);
	}

	/// <summary>
	/// Gets the name of the game center player.
	/// </summary>
	/// <returns>The game center player name.</returns>
	public override string GetGameCenterPlayerName()
	{
		return gameCenter.GetGameCenterPlayerName();
	}

	/// <summary>
	/// Inits the inapps.
	/// </summary>
	/// <param name="keys">Keys.</param>
	public override void InitInapps(string[] keys)
	{
		storeKit.InitInapps(keys);
	}

	/// <summary>
	/// Buys the inapp.
	/// </summary>
	/// <param name="key">Key.</param>
	public override void BuyInapp(string key)
	{
		storeKit.BuyInapp(key);
	}

	/// <summary>
	/// Determines whether this instance is inapp bought the specified key.
	/// </summary>
	/// <returns><c>true</c> if this instance is inapp bought the specified key; otherwise, <c>false</c>.</returns>
	/// <param name="key">Key.</param>
	public override bool IsInappBought(string key)
	{
		return storeKit.IsInappBought(key);
	}

	/// <summary>
	/// Displaies the app in store by app identifier.
	/// </summary>
	/// <param name="appId">App identifier.</param>
	public override void DisplayAppInStore(string appId)
	{
		Logger.Log("DisplayAppInStore NOT IMPLEMENTED FOR ANDROID");
	}
	
	/// <summary>
	/// Restores the inapps.
	/// </summary>
	public override void RestoreInapps()
	{
		storeKit.RestoreInapps();
	}

	/// <summary>
	/// Shows the popup.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="buttons">Buttons.</param>
	public override void ShowPopup(string title, string message, string[] buttons)
	{
		etcetera.ShowPopup(title, message, buttons);
	}

	/// <summary>
	/// Shows the promp.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="placeHolders">Place holders.</param>
	/// <param name="autocomplete">If set to <c>true</c> autocomplete.</param>
	public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		etcetera.ShowPrompt(title, message, placeHolders, autocomplete);
	}

	/// <summary>
	/// Shows the update popup.
	/// </summary>
	public override void ShowUpdatePopup()
	{
		// actualVersionOnAppstore and updateString are passed as they are, even if they are not
		// set yet.
		etcetera.ShowUpdatePopup(actualVersionOnAppstore, updateString);
	}
    
    /// <summary>
    /// Shows the mail composer.
    /// </summary>
    /// <returns><c>true</c>, if mail composer was shown, <c>false</c> otherwise.</returns>
    /// <param name="toAddress">To address.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="text">Text.</param>
    /// <param name="isHTML">If set to <c>true</c> is HTML.</param>
	public override bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
		// Always returns false, so callers can treat the mail composer as unavailable on this
		// platform.
		Debug.LogWarning("ShowMailComposer IS NOT IMPLEMENTED FOR ANDROID");
		return false;
    }

	/// <summary>
	/// Shows the mail composer with attachment.
	/// </summary>
	/// <returns><c>true</c>, if mail composer with attachment was shown, <c>false</c> otherwise.</returns>
	/// <param name="filePathToAttachment">File path to attachment.</param>
	/// <param name="attachmentMimeType">Attachment mime type.</param>
	/// <param name="attachmentFilename">Attachment filename.</param>
	/// <param name="toAddress">To address.</param>
	/// <param name="subject">Subject.</param>
	/// <param name="body">Body.</param>
	/// <param name="isHTML">If set to <c>true</c> is HTML.</param>
	public override bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		Debug.LogWarning("ShowMailComposerWithAttachment IS NOT IMPLEMENTED FOR ANDROID");
		return false;
    }
    
    /// <summary>
    /// Launches the propeller.
    /// </summary>
    /// <returns><c>true</c>, if propeller was launched, <c>false</c> otherwise.</returns>
	public override bool LaunchPropeller()
    {
		Debug.LogWarning("LaunchPropeller IS NOT IMPLEMENTED FOR ANDROID");
		return false;
    }

    /// <summary>
    /// Launches the propeller after match.
    /// </summary>
    /// <returns><c>true</c>, if propeller was launched, <c>false</c> otherwise.</returns>
    /// <param name="score">Score.</param>
	public override bool LaunchPropellerAferMatch(int score)
    {
		Debug.LogWarning("LaunchPropellerAferMatch IS NOT IMPLEMENTED FOR ANDROID");
		return false;
    }
    
    /// <summary>
    /// Gets the challenge counts.
    /// </summary>
	public override void GetChallengeCounts()
    {
		Debug.LogWarning("GetChallengeCounts IS NOT IMPLEMENTED FOR ANDROID");
    }

	/// <summary>
	/// Is called when [banner hide].
	/// </summary>
	public void OnBannerHide()
	{
		bannerShowed = false;
	}

	/// <summary>
	/// Is called when [banner is not shown].
	/// </summary>
	public void OnBannerIsNotShown()
	{
		// Cleared before calling ShowBanner, because IsShowingBannerPossible refuses while
		// bannerShowed is true. Only RM, MM, AdMob, MP and AL raise this event.
		bannerShowed = false;
		ShowBanner(lastBannerParameters);
	}

	/// <summary>
	/// Save Banner coroutine
	/// </summary>
	IEnumerator TryShowBannerAgainCoroutine()
	{
		// With no save sequence configured, this waits 10 seconds and then falls back to the
		// normal ShowBanner.
		if(PluginManager.GetRemoteParameter("SAVE_BANNERS_SEQUENCE") == string.Empty)
		{
			yield return new WaitForSeconds(10.0f);
		}
		else if(failBannerCounter >= saveBannersSequence.Count)
		{
			yield return new WaitForSeconds(10.0f);
			failBannerCounter = 0;
		}
		
		Logger.Log("TRY SHOW SAVE BANNER with actual banner with fail");
		
		if(PluginManager.GetRemoteParameter("SAVE_BANNERS_SEQUENCE") != string.Empty)
		{
			if(IsShowingBannerPossible())
			{				
				Ad banner = saveBannersSequence.GetNextAd();
				
				int i = 0;
				
				while(!TryShowBanner(banner, lastBannerParameters))
				{
					// Same bound as in ShowBanner: at most Count + 2 attempts over the save
					// sequence.
					if(i > saveBannersSequence.Count)
					{
						break;
					}
					
					banner = saveBannersSequence.GetNextAd();
					failBannerCounter++;
					i++;
				}
			}

			failBannerCounter++;
		}
		else
		{
			ShowBanner(lastBannerParameters);
		}
	}


	/// <summary>
	/// Tries the show banner.
	/// </summary>
	/// <returns><c>true</c>, if show banner was tryed, <c>false</c> otherwise.</returns>
	/// <param name="banner">Banner.</param>
	/// <param name="bannerParameters">Banner parameters.</param>
	public bool TryShowBanner(Ad banner, BannerParameters bannerParameters)
	{
		// Names not registered in adsProviders are skipped rather than thrown on. A sequence may
		// therefore name MM, MP or AL even when their keys were empty and they were never added.
		if(!adsProviders.ContainsKey(banner.Name))
        {
			return false;
        }
		
		if(bannerParameters.haveAdditionalParameters)
		{
			if(!adsProviders[banner.Name].ShowBanner(bannerParameters.position, bannerParameters.aditinalParameters.suggestedSize, bannerParameters.aditinalParameters.showOnlyInSuggestedSize))
			{
				return false;
			}
		}
		else if(!adsProviders[banner.Name].ShowBanner(bannerParameters.position))
		{
			return false;
		}

		// bannerShowed and actualBanner change only on success. HideBanner and the leaderboard
		// methods rely on actualBanner naming the provider that really shows the banner.
		bannerShowed = true;            

		actualBanner = banner;

		return true;
	}

	/// <summary>
	/// Determines whether this instance is showing banner possible.
	/// </summary>
	/// <returns><c>true</c> if this instance is showing banner possible; otherwise, <c>false</c>.</returns>
	public bool IsShowingBannerPossible()
	{
		// Checks run in this order and only the first failing one is logged. A banner needs the
		// XML read, initialization finished, no banner already up, no ad or more-games ad, no ad
		// block, no game center, etcetera or purchase in progress.
		if(!isXMLReaded)
		{
			Logger.Log("XML is not readed, wait for reading xml or error from server");
			return false;
		}
		
		if(!isInitialized)
		{
			Logger.Log("Plugin Manager is still not initialized, wiat some moment, initialization in progress.");
			return false;
		}
		
		if(bannerShowed)
		{
			Logger.Log("Now banner is showed, we will dont show same banner twice");
			return false;
		}
		
		if(adShowed.IsBlocked || moreGamesShowed)
		{
			Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed wait before showing banner");
			return false;
		}
		
		if(blockAllAds)
		{
			Logger.Log("Now all ads are blocked, we must wait before showing banner");
			return false;
		}
		
		if(gameCenterDisplayed)
		{
			Logger.Log("Now GameCenter is displayed must wait some time before showing banner");
			return false;
		}
		
		if(etceteraDisplayed)
		{
			Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
			return false;
		}

		if(buyingInAppInProgress)
		{
			Logger.Log("Now Buying of InApp is in progress  must wait some time before showing banner");
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Determines whether this instance is showing leaderboard possible.
	/// </summary>
	/// <returns><c>true</c> if this instance is showing leaderboard possible; otherwise, <c>false</c>.</returns>
	public bool IsShowingLeaderboardPossible()
	{
		if(adShowed.IsBlocked || moreGamesShowed)
		{
			Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed must wait some time before ad will hide");
			return false;
		}
		
		// Unlike the banner check, blocked ads allow a leaderboard. This branch only logs, so the
		// game center, etcetera and purchase checks below still apply.
		if(blockAllAds)
		{
			Logger.Log("Now all ads are blocked, we must wait for unlock of ads");
		}
		
		if(gameCenterDisplayed)
		{
			Logger.Log("Now GameCenter is displayed must wait some time before game center will hide");
			return false;
		}
		
		if(etceteraDisplayed)
		{
			Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
			return false;
		}

		if(buyingInAppInProgress)
		{
			Logger.Log("Now Buying of InApp is in progress  must wait some time before purchase finished");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Inits the providers.
	/// </summary>
	void InitProviders()
	{
		Logger.Log("Init Providers android");
		adsProviders = new Dictionary<string, IAdsProvider>();

		Logger.Log("InitProviders: AndroidGPSProvider");
		GameObject GOGameCenterProvider = new GameObject("GameCenterProivider", typeof(AndroidGPSProvider));
		// The game center provider is always initialized with one empty key.
		string gameCenterKey = string.Empty;
		
		gameCenter = GOGameCenterProvider.GetComponent<AndroidGPSProvider>();
		gameCenter.Initialize(this.transform, new string[]{gameCenterKey});
		gameCenter.GetWorldRankFailEvent += new AdAction(OnGetWorldRankFail);
		gameCenter.GetWorldRankSucesfullEvent += new AdActionString(OnGetWorldRankSucesfull);
		gameCenter.FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		
		Logger.Log("InitProviders: TapjoyProvider");
		GameObject GOTapjoyProvider = new GameObject("TapjoyProvider", typeof(AndroidTapjoyProvider));
		string tapjoyKey = PluginManager.GetLocalParameter("Tapjoy_appId");
		string tapjoySecret = PluginManager.GetLocalParameter("Tapjoy_secretKey");
		
		// The Tapjoy GameObject is created either way, but its provider is initialized only when
		// both values are non-empty. The values are read straight from the local parameters, not
		// from providerKey["TJ"].
		if(tapjoyKey != string.Empty && tapjoySecret != string.Empty)
		{
			GOTapjoyProvider.GetComponent<AndroidTapjoyProvider>().Initialize(this.transform, new string[]{tapjoyKey, tapjoySecret});
		}
		else
		{
			Logger.Log("WARNING Tapjoy ID IS EMPTY");
		}

		Logger.Log ("InitProviders: AndroidFlurryProvider");
		GameObject GOFlurryProvider = new GameObject("FlurryProvider", typeof(AndroidFlurryProvider));
		string flurryKey = PluginManager.GetLocalParameter("Flurry_appId");
		
		// Flurry is skipped silently when its id is empty.
		if(flurryKey != string.Empty)
		{
			GOFlurryProvider.GetComponent<AndroidFlurryProvider>().Initialize(this.transform, new string[]{flurryKey});
		}

		Logger.Log("InitProviders: AndroidIABProvider");
		GameObject GOStoreKitProvider = new GameObject("StoreKitProivider", typeof(AndroidIABProvider));
		string publicKey = PluginManager.GetLocalParameter("Google_PublicKey");
		storeKit = GOStoreKitProvider.GetComponent<AndroidIABProvider>();
		// The store provider is always initialized, even with an empty public key.
		storeKit.Initialize(this.transform, new string[]{publicKey});
		
		storeKit.PurchaseSucesfullEvent += new AdActionString (OnPurchaseSucesfull);
		storeKit.PurchaseFailEvent += new AdActionString (OnPurchaseFail);
		storeKit.RestoreInappsFailEvent += new AdAction (OnRestoreInappsFail);
		storeKit.RestoreInappsSuccessfullEvent += new AdAction (OnRestoreInappsSuccesssfull);
		storeKit.FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		storeKit.InitInappsSuccessfullEvent += new AdAction(OnInitInappsSuccessfull);
		
		Logger.Log("InitProviders: AndroidEtceteraProvider");
		GameObject GOEtceteraProvider = new GameObject("EtceteraProvider", typeof(AndroidEtceteraProvider));
		etcetera = GOEtceteraProvider.GetComponent<AndroidEtceteraProvider>();
		
		etcetera.Initialize(this.transform);
		etcetera.PopupButtonClickEvent += new AdActionString(OnPopupClick);
		etcetera.PopupCancelledEvent += new AdAction(OnPopupCancelled);     
		etcetera.PromptCancelledEvent += new AdAction(OnPromptCancelled);    
		etcetera.PromptWithOneFieldFinishedEvent += new AdActionString(OnPromptFinished);     
		etcetera.PromptWithTwoFieldFinishedEvent += new AdActionDoubleString(OnPromptFinished);
		etcetera.UpdatePopupFinnishedEvent += new AdAction(OnUpdatePopupFinnished);
		etcetera.FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);

		Logger.Log("InitProviders: AndroidChartBoostProvider");
		GameObject GOChartBoostProvider = new GameObject("ChartBoostProivider", typeof(AndroidChartBoostProvider));
		// providerKey["CB"] and the other indexed codes throw KeyNotFoundException unless
		// ParsePlist added them. This relies on ParsePlist having succeeded.
		adsProviders.Add("CB", GOChartBoostProvider.GetComponent<AndroidChartBoostProvider>());
		adsProviders["CB"].Initialize(this.transform, providerKey["CB"]);
		adsProviders["CB"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["CB"].AdFailEvent += new AdAction(AdFail);
		adsProviders["CB"].EndOfMoreGamesEvent += new AdAction(EndOfMoreGames);
		adsProviders["CB"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		
		Logger.Log("InitProviders: AndroidPlayHavenProvider");
		GameObject GOPlayHavenProvider = new GameObject("PlayHavenProivider", typeof(AndroidPlayHavenProvider));
		adsProviders.Add("PH", GOPlayHavenProvider.GetComponent<AndroidPlayHavenProvider>());
		adsProviders["PH"].Initialize(this.transform, providerKey["PH"]);
		adsProviders["PH"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["PH"].AdFailEvent += new AdAction(AdFail);
		adsProviders["PH"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);

		Logger.Log("InitProviders: AndroidRevmobProvider");
		GameObject GORevMobProvider = new GameObject("RevMobProvider", typeof(AndroidRevmobProvider));
		adsProviders.Add("RM", GORevMobProvider.GetComponent<AndroidRevmobProvider>());
		adsProviders["RM"].Initialize(this.transform, providerKey["RM"]);
		adsProviders["RM"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["RM"].AdFailEvent += new AdAction(AdFail);
		adsProviders["RM"].EndOfMoreGamesEvent += new AdAction(EndOfMoreGames);
		adsProviders["RM"].BannerIsNotShownEvent += new AdAction(OnBannerIsNotShown);
		adsProviders["RM"].BannerHideEvent += new AdAction(OnBannerHide);
		adsProviders["RM"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);

		Logger.Log("InitProviders: SmallRevMobProvider");
		GameObject GOSmallRevMobProvider = new GameObject("SmallRevMobProvider", typeof(IOSSmallRevmobProvider));
		adsProviders.Add("rm", GOSmallRevMobProvider.GetComponent<IOSSmallRevmobProvider>());
		// This provider reuses the RM key and subscribes to no events, so its ads never report an
		// end or a failure here.
		adsProviders["rm"].Initialize(this.transform, providerKey["RM"]);

		Logger.Log("InitProviders: FastRevMobProvider");
		GameObject GOFastRevMobProvider = new GameObject("FastRevMobProvider", typeof(AndroidFastRevmobProvider));
		adsProviders.Add("FRM", GOFastRevMobProvider.GetComponent<AndroidFastRevmobProvider>());
		adsProviders["FRM"].Initialize(this.transform, null);
		adsProviders["FRM"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["FRM"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		
		((AndroidFastRevmobProvider)adsProviders["FRM"]).DisableAllTouchesEvent += new AdAction(OnDisableAllTouches);
		((AndroidFastRevmobProvider)adsProviders["FRM"]).EnableAllTouchesEvent += new AdAction(OnEnableAllTouches);
		
		Logger.Log("InitProviders: AndroidMdotMProvider");
		// Optional provider: it is registered only when both MdotM ids are non-empty. Any later
		// lookup of "MM" must check ContainsKey first.
		if(providerKey["MM"][0] != string.Empty && providerKey["MM"][1] != string.Empty)
		{
			GameObject GOMdotMProvider = new GameObject("MdotMProvider", typeof(AndroidMdotMProvider));
			adsProviders.Add("MM", GOMdotMProvider.GetComponent<AndroidMdotMProvider>());
			adsProviders["MM"].Initialize(this.transform, providerKey["MM"]);
			adsProviders["MM"].EndOfAdEvent += new AdAction(EndOfAd);
			adsProviders["MM"].AdFailEvent += new AdAction(AdFail);
			adsProviders["MM"].EndOfMoreGamesEvent += new AdAction(EndOfMoreGames);
			adsProviders["MM"].BannerHideEvent += new AdAction(OnBannerHide);
			adsProviders["MM"].BannerIsNotShownEvent += new AdAction(OnBannerIsNotShown);
			adsProviders["MM"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		}
		
		Logger.Log("InitProviders: AndroidLinkPopupProvider");
		GameObject GOLinkPopupProvider = new GameObject("LinkPopupProvider", typeof(AndroidLinkPopupProvider));
		adsProviders.Add("LinkPopup", GOLinkPopupProvider.GetComponent<AndroidLinkPopupProvider>());
		adsProviders["LinkPopup"].Initialize(this.transform, null);
		adsProviders["LinkPopup"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["LinkPopup"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);

		Logger.Log("InitProviders: AidemAdsProvider");

		Logger.Log("InitProviders: EverbadgeProvider");
		GameObject GOEverbadgeProvider = new GameObject("EverbadgeProvider", typeof(AndroidEverbadgeProvider));
		adsProviders.Add("EB", GOEverbadgeProvider.GetComponent<AndroidEverbadgeProvider>());
		adsProviders["EB"].Initialize(this.transform, providerKey["EB"]);
		adsProviders["EB"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["EB"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		Logger.Log ("ACHTUNG END EB");

		Logger.Log("InitProviders: AndroidAdMobProvider");
		GameObject GOAdMobProvider = new GameObject("AdMobAdsProvider", typeof(AndroidAdMobProvider));
		adsProviders.Add("AdMob", GOAdMobProvider.GetComponent<AndroidAdMobProvider>());
		adsProviders["AdMob"].Initialize(this.transform, providerKey["AdMob"]);
		adsProviders["AdMob"].BannerIsNotShownEvent += new AdAction(OnBannerIsNotShown);
		adsProviders["AdMob"].BannerHideEvent += new AdAction(OnBannerHide);

		Logger.Log("InitProviders: AndroidMopubProvider");
		// Optional like MM. Both MoPub ids, picked by screen size in ParsePlist, must be
		// non-empty.
		if(providerKey["MP"][0] != string.Empty && providerKey["MP"][1] != string.Empty)
		{
			GameObject GOMopubProvider = new GameObject("AndroidMopubProvider", typeof(AndroidMopubProvider));
			adsProviders.Add("MP", GOMopubProvider.GetComponent<AndroidMopubProvider>());
			adsProviders["MP"].Initialize(this.transform, providerKey["MP"]);
			adsProviders["MP"].BannerIsNotShownEvent += new AdAction(OnBannerIsNotShown);
			adsProviders["MP"].BannerHideEvent += new AdAction(OnBannerHide);
			adsProviders["MP"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
			adsProviders["MP"].EndOfAdEvent += new AdAction(EndOfAd);
			adsProviders["MP"].AdFailEvent += new AdAction(AdFail);
		}

		Logger.Log("InitProviders: AdBuddiz");
		GameObject GOAdBuddizProvider = new GameObject("AndroidAdbuddizProvider", typeof(AndroidAdbuddizProvider));
		adsProviders.Add("AB", GOAdBuddizProvider.GetComponent<AndroidAdbuddizProvider>());
		adsProviders["AB"].Initialize(this.transform, null);
		adsProviders["AB"].EndOfAdEvent += new AdAction(EndOfAd);
		adsProviders["AB"].EndOfMoreGamesEvent += new AdAction(EndOfMoreGames);
		
		Logger.Log("InitProviders: AppLovinProvider");
		// Optional. Only the first AppLovin id is checked, since ParsePlist stores a single entry
		// for AL.
		if(providerKey["AL"][0] != string.Empty)
		{
			GameObject GOAppLovinProvider = new GameObject("AppLovinProvider", typeof(AndroidAppLovinProvider));
			adsProviders.Add("AL", GOAppLovinProvider.GetComponent<AndroidAppLovinProvider>());
			adsProviders["AL"].Initialize(this.transform, providerKey["AL"]);
			adsProviders["AL"].EndOfAdEvent += new AdAction(EndOfAd);
			adsProviders["AL"].AdFailEvent += new AdAction(AdFail);
			adsProviders["AL"].EndOfMoreGamesEvent += new AdAction(EndOfMoreGames);
			adsProviders["AL"].BannerHideEvent += new AdAction(OnBannerHide);
			adsProviders["AL"].BannerIsNotShownEvent += new AdAction(OnBannerIsNotShown);
			adsProviders["AL"].FalseBackFromBackgroundEvent += new AdAction(BlockBackFromBackground);
		}
		else
		{
			Logger.Log("WARNING AppLovin ID IS EMPTY");
		}
		Logger.Log("After Init Providers android");
	}

	/// <summary>
	/// Blocks the back from background.
	/// </summary>
	private void BlockBackFromBackground()
	{
		// Shared handler for every provider's FalseBackFromBackgroundEvent.
		backgroundSemafor.Block();
	}

	/// <summary>
	/// A resume raises BackFromBackground unless a provider's own view blocked it; a block covers one
	/// resume, as on iOS.
	/// </summary>
	public override void OnApplicationPause(bool pause)
	{
		base.OnApplicationPause(pause);
		if(!pause)
		{
			if(!backgroundSemafor.IsBlocked)
			{
				OnBackFromBackground();
			}
			backgroundSemafor.Unblock();
		}
	}

    /// <summary>
    /// Inits the plist.
    /// </summary>
    private void InitPlist()
    {	
		// Resources.Load takes a path relative to a Resources folder, without the file extension.
		// It must match the file named in the error message below.
		TextAsset propertyTextAsset = (UnityEngine.TextAsset)Resources.Load("PluginManager/AndroidParams/androidLocalParameters");
		
		Dictionary<string, string> xmlPlist = PlistSimpleReader.LoadPlist(propertyTextAsset.text);
		
        if(!ParsePlist(xmlPlist))
        {
            Debug.LogError("ERROR WHILE PARSING PLIST for android, check this plist, you must add this to Assets/Resources/PluginManager/AndroidParams/ plist androidLocalParameters.plist");
            // Application.Quit does not stop execution here, and it does nothing in the Unity
            // editor. The lines below still run, so localParameters is assigned even after a parse
            // failure.
            Application.Quit();
        }
        
        Logger.Log ("Initialization params from plist");
        localParameters = xmlPlist;
        Logger.Log ("LocalParameters set");
    }   

    /// <summary>
    /// Parses the plist.
    /// </summary>
    /// <returns><c>true</c> if plist parsing is all right; otherwise, <c>false</c>.</returns>
    /// <param name="plist">Plist.</param>
    private bool ParsePlist(Dictionary<string, string> plist)
    {
		// Concatenating with string.Empty turns a null version into an empty string before
		// ParseVersion sees it.
		actualVersion = string.Empty + PlistAndAppVerReader.GetAppVersion();
		actualVersionParts = ParseVersion(actualVersion);

		Logger.Log ("ACTUAL VERSIN IS " + actualVersion);
		
		// Parsing stops at the first missing or malformed entry and returns false. Entries already
		// added to providerKey stay in it.
		if(!TryParseBool(plist, "debug", out Logger.DEBUG))
		{
			return false;
		}

		if(!TryParseBool(plist, "isLandscape", out isLandscape))
        {
			return false;
        }
        
        if(!TryParseFloat(plist, "xmlUpdateInterval_hours", out xmlUpdateIntervalHours))        
        {
			return false;
        }
        
        if(!TryGetString(plist, "appId", out appId))
        {
			return false;
        }
        
        if(!TryGetString(plist, "xmlUrl", out xmlUrl))
        {       
        	return false;       
        }

        string keyName = string.Empty;

		Logger.Log ("ACHTUNG START PARSING REST OF PLIST");

        keyName = "EB";
		// Each provider receives its array in this order, for example [appId, signature] for CB.
		// Providers read the values by position, so the order must not change.
		string[] itemArray = new string[1];

		Logger.Log("Reading plist: Everbadge");
		if(!TryGetString(plist, "Everbadge_id", out itemArray[0]))
		{
			return false;
		}
		
		providerKey.Add(keyName, itemArray);

		keyName = "CB";
		itemArray = new string[2];

		Logger.Log("Reading plist: Chartboost");
		if(!TryGetString(plist, "ChartBoost_appId", out itemArray[0]))
        {
            return false;
        }
        
        if(!TryGetString(plist, "ChartBoost_appSignature", out itemArray[1]))
        {
			return false;
        }
        
		providerKey.Add(keyName, itemArray);

		keyName = "PH";
		itemArray = new string[2];
		
		Logger.Log("Reading plist: PlayHaven");
		if(!TryGetString(plist, "PlayHaven_token", out itemArray[0]))
        {
            return false;
        }
        
        if(!TryGetString(plist, "PlayHaven_secret", out itemArray[1]))
        {
			return false;
        }
		
		providerKey.Add(keyName, itemArray);

		keyName = "AL";
		itemArray = new string[1];

		Logger.Log("Reading plist: AppLovin");
		if(!TryGetString(plist, "AppLovin_id", out itemArray[0]))
        {
            return false;
        }
        
		providerKey.Add(keyName, itemArray);
        
		keyName = "RM";
		itemArray = new string[1];
		
		Logger.Log("Reading plist: Revmob");
		if(!TryGetString(plist, "RevMob_id", out itemArray[0]))
        {
            return false;
        }
        
        providerKey.Add(keyName, itemArray);
        
		keyName = "MM";
		itemArray = new string[2];

		if(!TryGetString(plist, "MdotM_appid_Banners", out itemArray[0]))
		{
			return false;
		}
		
		if(!TryGetString(plist, "MdotM_appid_Interestitials", out itemArray[1]))
		{
			return false;
		}
		
		providerKey.Add(keyName, itemArray);
		
		keyName = "AdMob";
		itemArray = new string[1];
		
		Logger.Log("Reading plist: AdMob");
		if(!TryGetString(plist, "AdMob_id", out itemArray[0]))
        {
            return false;
        }
        
        providerKey.Add(keyName, itemArray);
        
		keyName = "MP";
		itemArray = new string[2];

		string bigOrSmall = "small";
		
		Logger.Log("Reading plist: MoPub");
		// Screen size is in pixels. A screen of 1280x720 has a side of at least 1024, so it reads
		// "MoPub_big_banner" and "MoPub_big_interestitial". A screen of 800x480 reads the "small"
		// keys.
		if(Screen.width >= 1024 || Screen.height >= 1024)
		{
			bigOrSmall = "big";
		}
		
		Logger.Log("GET MoPub parameters for " + bigOrSmall);
		if(!TryGetString(plist, "MoPub_" + bigOrSmall + "_banner", out itemArray[0]))
        {
            return false;
        }
        
        if(!TryGetString(plist, "MoPub_" + bigOrSmall + "_interestitial", out itemArray[1]))
        {
            return false;
        }
        
		Logger.Log("GET MoPub parameters for " + bigOrSmall + " COMPLETED");
        providerKey.Add(keyName, itemArray);
		
		// TJ is required in the plist and stored here, but InitProviders reads the Tapjoy values
		// from the local parameters instead.
		keyName = "TJ";
		itemArray = new string[2];

		Logger.Log("Reading plist: Tapjoy");
		if(!TryGetString(plist, "Tapjoy_appId", out itemArray[0]))
        {
            return false;
        }
        
        if(!TryGetString(plist, "Tapjoy_secretKey", out itemArray[1]))
        {
            return false;
        }

		providerKey.Add(keyName, itemArray);
		
        return true;
    }       
}
