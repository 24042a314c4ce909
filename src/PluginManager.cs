using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The scene's plugin manager object and the static face the game calls. On Awake it creates the
/// platform's manager (Android, iOS or editor, by Application.platform) on its own object, which
/// survives level loads, and starts it; every call and every event goes through to that manager.
/// </summary>
public class PluginManager : MonoBehaviour
{
	/// <summary>
	/// The platform manager the calls go to; kept before its Initialize, because the providers call
	/// back in here while it runs.
	/// </summary>
	private static PlatformPluginManager platform;

	private static PluginManagerAction pluginManagerIsReady;

	/// <summary>
	/// The PluginManager on the scene, or null.
	/// </summary>
	public static PluginManager Instance { get; private set; }

	#region events

	/// <summary>
	/// Raised each time a read of the remote configuration ends. A handler added once the manager is
	/// ready is called at once, so a subscriber that comes after the read still hears of it.
	/// </summary>
	public static event PluginManagerAction PluginManagerIsReadyEvent
	{
		add
		{
			pluginManagerIsReady += value;
			if (IsPluginManagerReady)
			{
				value();
			}
		}
		remove
		{
			pluginManagerIsReady -= value;
		}
	}

	/// <summary>
	/// Raised when the store answered the in-app list.
	/// </summary>
	public static event PluginManagerAction InitInappsSuccessfullEvent;

	/// <summary>
	/// Raised with the in-app key of a purchase that went through.
	/// </summary>
	public static event PluginManagerActionString PurchaseInappSucesfullEvent;

	/// <summary>
	/// Raised with the in-app key of a purchase that failed.
	/// </summary>
	public static event PluginManagerActionString PurchaseInappFailEvent;

	/// <summary>
	/// Raised when bought in-apps were restored.
	/// </summary>
	public static event PluginManagerAction RestoreInappsSuccessfullEvent;

	/// <summary>
	/// Raised when restoring bought in-apps failed.
	/// </summary>
	public static event PluginManagerAction RestoreInappsFailEvent;

	/// <summary>
	/// Raised when the player comes back to the app (not from a provider's own view).
	/// </summary>
	public static event PluginManagerAction BackFromBackgroundEvent;

	/// <summary>
	/// Raised with the text of the popup button the player pressed.
	/// </summary>
	public static event PluginManagerActionString PopupButtonClickEvent;

	/// <summary>
	/// Raised when a popup was closed without a button.
	/// </summary>
	public static event PluginManagerAction PopupCancelledEvent;

	/// <summary>
	/// Raised with the text typed into a one-field prompt.
	/// </summary>
	public static event PluginManagerActionString PromptWithOneFieldFinishedEvent;

	/// <summary>
	/// Raised with the texts typed into a two-field prompt.
	/// </summary>
	public static event AdActionDoubleString PromptWithTwoFieldFinishedEvent;

	/// <summary>
	/// Raised when a prompt was cancelled.
	/// </summary>
	public static event PluginManagerAction PromptCancelledEvent;

	/// <summary>
	/// Raised when the update popup closed or was not needed.
	/// </summary>
	public static event PluginManagerAction UpdatePopupFinnishedEvent;

	/// <summary>
	/// Raised when a provider's full-screen view gives the touches back.
	/// </summary>
	public static event PluginManagerAction EnableAllTouchesEvent;

	/// <summary>
	/// Raised when a provider's full-screen view takes the touches.
	/// </summary>
	public static event PluginManagerAction DisableAllTouchesEvent;

	/// <summary>
	/// Raised with the player's rank (as text) asked by GetWorldRank.
	/// </summary>
	public static event PluginManagerActionString GetWorldRankSucesfullEvent;

	/// <summary>
	/// Raised when the rank asked by GetWorldRank could not be read.
	/// </summary>
	public static event PluginManagerAction GetWorldRankFailEvent;

	/// <summary>
	/// Propeller's failure.
	/// </summary>
	public static event PluginManagerAction PropellerFailEvent;

	/// <summary>
	/// Propeller's GUI closed.
	/// </summary>
	public static event PluginManagerAction PropellerEndGUIEvent;

	/// <summary>
	/// Propeller's match start.
	/// </summary>
	public static event PluginManagerAction PropellerStartMatchEvent;

	/// <summary>
	/// Propeller's challenge count.
	/// </summary>
	public static event PluginManagerActionInt PropellerUpdateChallengeCountEvent;

	#endregion

	#region start

	void Awake()
	{
		// One manager per run: a scene loaded again brings a second object, which goes.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);

		platform = CreatePlatformManager();
		if (platform == null)
		{
			return;
		}

		ForwardEvents(platform);
		platform.Initialize();
	}

	/// <summary>
	/// The platform's manager, added to this object; null on a platform without one.
	/// </summary>
	private PlatformPluginManager CreatePlatformManager()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				return gameObject.AddComponent<AndroidPluginManager>();
			case RuntimePlatform.IPhonePlayer:
				return gameObject.AddComponent<IOSPluginManager>();
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor:
				return gameObject.AddComponent<EditorPluginManager>();
		}

		Logger.Log("There is no plugin manager for platform " + Application.platform);
		return null;
	}

	/// <summary>
	/// Raises each static event when the manager raises its own.
	/// </summary>
	private void ForwardEvents(PlatformPluginManager manager)
	{
		manager.PluginManagerIsReadyEvent += () => { if (pluginManagerIsReady != null) pluginManagerIsReady(); };
		manager.InitInappsSuccessfullEvent += () => { if (InitInappsSuccessfullEvent != null) InitInappsSuccessfullEvent(); };
		manager.PurchaseSucesfullEvent += key => { if (PurchaseInappSucesfullEvent != null) PurchaseInappSucesfullEvent(key); };
		manager.PurchaseFailEvent += key => { if (PurchaseInappFailEvent != null) PurchaseInappFailEvent(key); };
		manager.RestoreInappsSuccessfullEvent += () => { if (RestoreInappsSuccessfullEvent != null) RestoreInappsSuccessfullEvent(); };
		manager.RestoreInappsFailEvent += () => { if (RestoreInappsFailEvent != null) RestoreInappsFailEvent(); };
		manager.BackFromBackgroundEvent += () => { if (BackFromBackgroundEvent != null) BackFromBackgroundEvent(); };
		manager.PopupButtonClickEvent += button => { if (PopupButtonClickEvent != null) PopupButtonClickEvent(button); };
		manager.PopupCancelledEvent += () => { if (PopupCancelledEvent != null) PopupCancelledEvent(); };
		manager.PromptWithOneFieldFinishedEvent += text => { if (PromptWithOneFieldFinishedEvent != null) PromptWithOneFieldFinishedEvent(text); };
		manager.PromptWithTwoFieldFinishedEvent += (text1, text2) => { if (PromptWithTwoFieldFinishedEvent != null) PromptWithTwoFieldFinishedEvent(text1, text2); };
		manager.PromptCancelledEvent += () => { if (PromptCancelledEvent != null) PromptCancelledEvent(); };
		manager.UpdatePopupFinnishedEvent += () => { if (UpdatePopupFinnishedEvent != null) UpdatePopupFinnishedEvent(); };
		manager.EnableAllTouchesEvent += () => { if (EnableAllTouchesEvent != null) EnableAllTouchesEvent(); };
		manager.DisableAllTouchesEvent += () => { if (DisableAllTouchesEvent != null) DisableAllTouchesEvent(); };
		manager.GetWorldRankSucesfullEvent += rank => { if (GetWorldRankSucesfullEvent != null) GetWorldRankSucesfullEvent(rank); };
		manager.GetWorldRankFailEvent += () => { if (GetWorldRankFailEvent != null) GetWorldRankFailEvent(); };
		manager.PropellerFailEvent += () => { if (PropellerFailEvent != null) PropellerFailEvent(); };
		manager.PropellerEndGUIEvent += () => { if (PropellerEndGUIEvent != null) PropellerEndGUIEvent(); };
		manager.PropellerStartMatchEvent += () => { if (PropellerStartMatchEvent != null) PropellerStartMatchEvent(); };
		manager.PropellerUpdateChallengeCountEvent += count => { if (PropellerUpdateChallengeCountEvent != null) PropellerUpdateChallengeCountEvent(count); };
	}

	/// <summary>
	/// True when a platform manager runs; otherwise logs that the call is dropped.
	/// </summary>
	private static bool IsStarted(string call)
	{
		if (platform != null)
		{
			return true;
		}

		Logger.Log("PluginManager is not on the scene, " + call + " is ignored");
		return false;
	}

	#endregion

	#region parameters and state

	/// <summary>
	/// True once the manager is set up and a read of the remote configuration has ended.
	/// </summary>
	public static bool IsPluginManagerReady
	{
		get
		{
			return platform != null && platform.IsPluginManagerReady;
		}
	}

	/// <summary>
	/// The remote parameter key, or string.Empty when it is missing.
	/// </summary>
	public static string GetRemoteParameter(string key)
	{
		string value;
		if (platform == null || platform.RemoteParameters == null || !platform.RemoteParameters.TryGetValue(key, out value) || value == null)
		{
			return string.Empty;
		}

		return value;
	}

	/// <summary>
	/// The local parameter key (an id from the local parameters file), or null when it is missing.
	/// </summary>
	public static string GetLocalParameter(string key)
	{
		string value;
		if (platform == null || platform.LocalParameters == null || !platform.LocalParameters.TryGetValue(key, out value))
		{
			return null;
		}

		return value;
	}

	/// <summary>
	/// The local parameter key whose value is value (e.g. the in-app key of a store product id), or
	/// null when none has it.
	/// </summary>
	public static string GetLocalParameterKey(string value)
	{
		if (platform == null || platform.LocalParameters == null)
		{
			return null;
		}

		foreach (KeyValuePair<string, string> parameter in platform.LocalParameters)
		{
			if (parameter.Value == value)
			{
				return parameter.Key;
			}
		}

		return null;
	}

	/// <summary>
	/// Reads the remote configuration again now.
	/// </summary>
	public static void RefreshConfig()
	{
		if (IsStarted("RefreshConfig"))
		{
			platform.RefreshConfig();
		}
	}

	/// <summary>
	/// Reads the remote configuration again now, from configUrl (a file path or URL on this machine).
	/// </summary>
	public static void RefreshConfig(string configUrl)
	{
		if (IsStarted("RefreshConfig"))
		{
			platform.RefreshConfig(configUrl);
		}
	}

	#endregion

	#region ads

	/// <summary>
	/// Shows the next ad of the standard sequence if nothing stands in the way.
	/// </summary>
	public static void ShowAdIfPossible()
	{
		if (IsStarted("ShowAdIfPossible"))
		{
			platform.ShowAdIfPossible(false);
		}
	}

	/// <summary>
	/// Shows the next ad of the variant's sequence (the standard one when it has none).
	/// </summary>
	public static void ShowAdWithVariant(string adVariant)
	{
		if (IsStarted("ShowAdWithVariant"))
		{
			platform.ShowAdWithVariant(adVariant);
		}
	}

	/// <summary>
	/// Shows the next ad of the variant's sequence, named as the enum value (case ignored).
	/// </summary>
	public static void ShowAdWithVariant(AdVariant adVariant)
	{
		ShowAdWithVariant(adVariant.ToString());
	}

	/// <summary>
	/// Shows a banner at the bottom centre.
	/// </summary>
	public static void ShowBanner()
	{
		ShowBanner(BannerPosition.bottom_center);
	}

	/// <summary>
	/// Shows a banner at position.
	/// </summary>
	public static void ShowBanner(BannerPosition position)
	{
		BannerParameters bannerParameters = new BannerParameters();
		bannerParameters.position = position;
		ShowBanner(bannerParameters);
	}

	/// <summary>
	/// Shows a banner with these parameters.
	/// </summary>
	public static void ShowBanner(BannerParameters bannerParameters)
	{
		if (IsStarted("ShowBanner"))
		{
			platform.ShowBanner(bannerParameters);
		}
	}

	/// <summary>
	/// Shows a banner of the variant's sequence at position.
	/// </summary>
	public static void ShowBannerWithVariant(string bannerVariant, BannerPosition position)
	{
		BannerParameters bannerParameters = new BannerParameters();
		bannerParameters.position = position;
		if (IsStarted("ShowBannerWithVariant"))
		{
			platform.ShowBannerWithVariant(bannerVariant, bannerParameters);
		}
	}

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public static void HideBanner()
	{
		if (IsStarted("HideBanner"))
		{
			platform.HideBanner();
		}
	}

	/// <summary>
	/// Stops ads and banners until UnlockAllAds.
	/// </summary>
	public static void BlockAllAds()
	{
		if (IsStarted("BlockAllAds"))
		{
			platform.BlockAllAds();
		}
	}

	/// <summary>
	/// Lets ads and banners through again.
	/// </summary>
	public static void UnlockAllAds()
	{
		if (IsStarted("UnlockAllAds"))
		{
			platform.UnlockAllAds();
		}
	}

	/// <summary>
	/// Shows the bubble ads.
	/// </summary>
	public static void ShowInteractiveAd()
	{
		if (IsStarted("ShowInteractiveAd"))
		{
			platform.ShowInteractiveAd();
		}
	}

	/// <summary>
	/// Hides the bubble ads.
	/// </summary>
	public static void HideInteractiveAd()
	{
		if (IsStarted("HideInteractiveAd"))
		{
			platform.HideInteractiveAd();
		}
	}

	/// <summary>
	/// Shows the next page of the more-games sequence.
	/// </summary>
	public static void ShowMoreGames()
	{
		if (IsStarted("ShowMoreGames"))
		{
			platform.ShowMoreGames();
		}
	}

	#endregion

	#region game service

	/// <summary>
	/// Shows the all-time leaderboard of the local parameter leaderboardId.
	/// </summary>
	public static void ShowLeaderboard(string leaderboardId)
	{
		ShowLeaderboard(leaderboardId, LeaderboardTimeScope.all);
	}

	/// <summary>
	/// Shows the leaderboard of the local parameter leaderboardId for timeScope.
	/// </summary>
	public static void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		if (IsStarted("ShowLeaderboard"))
		{
			platform.ShowLeaderboard(leaderboardId, timeScope);
		}
	}

	/// <summary>
	/// Shows all leaderboards.
	/// </summary>
	public static void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		if (IsStarted("ShowLeaderboards"))
		{
			platform.ShowLeaderboards(timeScope);
		}
	}

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public static void ShowAchievements()
	{
		if (IsStarted("ShowAchievements"))
		{
			platform.ShowAchievements();
		}
	}

	/// <summary>
	/// The achievement of the local parameter achievementId is reached.
	/// </summary>
	public static bool IsAchievementReached(string achievementId)
	{
		return IsStarted("IsAchievementReached") && platform.IsAchievementReached(achievementId);
	}

	/// <summary>
	/// Reports progress on the achievement of the local parameter achievementId.
	/// </summary>
	public static void ReportAchievement(string achievementId, float percent)
	{
		if (IsStarted("ReportAchievement"))
		{
			platform.ReportAchievement(achievementId, percent);
		}
	}

	/// <summary>
	/// Resets the achievements.
	/// </summary>
	public static void ResetAchievements()
	{
		if (IsStarted("ResetAchievements"))
		{
			platform.ResetAchievements();
		}
	}

	/// <summary>
	/// Reports a score to the leaderboard of the local parameter leaderboardId.
	/// </summary>
	public static void ReportScore(int score, string leaderboardId)
	{
		if (IsStarted("ReportScore"))
		{
			platform.ReportScore(score, leaderboardId);
		}
	}

	/// <summary>
	/// Asks the player's rank on the leaderboard of the local parameter leaderboard; the answer comes
	/// as GetWorldRankSucesfullEvent or GetWorldRankFailEvent.
	/// </summary>
	public static void GetWorldRank(string leaderboard)
	{
		if (IsStarted("GetWorldRank"))
		{
			platform.GetWorldRank(leaderboard);
		}
	}

	/// <summary>
	/// The player's name on the game service, or "" when no manager runs.
	/// </summary>
	public static string GetGameCenterPlayerName()
	{
		return IsStarted("GetGameCenterPlayerName") ? platform.GetGameCenterPlayerName() : string.Empty;
	}

	#endregion

	#region in-apps

	/// <summary>
	/// Asks the store about the in-apps of these keys.
	/// </summary>
	public static void InitInapps(string[] keys)
	{
		if (IsStarted("InitInapps"))
		{
			platform.InitInapps(keys);
		}
	}

	/// <summary>
	/// Starts buying the in-app of key; the answer comes as PurchaseInappSucesfullEvent or
	/// PurchaseInappFailEvent. Banners and ads wait until it comes.
	/// </summary>
	public static void BuyInapp(string key)
	{
		if (!IsStarted("BuyInapp"))
		{
			return;
		}

		// The providers start a purchase only for a key the local parameters name; other keys get no
		// answer, so they must not hold the banners.
		if (GetLocalParameter(key) != null)
		{
			platform.buyingInAppInProgress = true;
		}

		platform.BuyInapp(key);
	}

	/// <summary>
	/// The in-app of key is bought.
	/// </summary>
	public static bool IsInappBought(string key)
	{
		return IsStarted("IsInappBought") && platform.IsInappBought(key);
	}

	/// <summary>
	/// A feature of the in-app of key is still locked.
	/// </summary>
	public static bool IsInappLock(string key)
	{
		return !IsStarted("IsInappLock") || platform.IsInappLock(key);
	}

	/// <summary>
	/// Asks the store for the bought in-apps.
	/// </summary>
	public static void RestoreInapps()
	{
		if (IsStarted("RestoreInapps"))
		{
			platform.RestoreInapps();
		}
	}

	/// <summary>
	/// The store price of the in-app of key ("" when no manager runs).
	/// </summary>
	public static string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		priceSymbol = string.Empty;
		return IsStarted("GetInappPrice") ? platform.GetInappPrice(key, getFormattedPrice, out priceSymbol) : string.Empty;
	}

	/// <summary>
	/// Shows an app's page of the store.
	/// </summary>
	public static void DisplayAppInStore(string appId)
	{
		if (IsStarted("DisplayAppInStore"))
		{
			platform.DisplayAppInStore(appId);
		}
	}

	/// <summary>
	/// The link to this app in its store ("" when no manager runs).
	/// </summary>
	public static string GetAppLink()
	{
		return IsStarted("GetAppLink") ? platform.GetAppLink() : string.Empty;
	}

	#endregion

	#region dialogs

	/// <summary>
	/// Shows a native popup; the pressed button's text comes as PopupButtonClickEvent. Banners and
	/// ads wait until it closes.
	/// </summary>
	public static void ShowPopup(string title, string message, string[] buttons)
	{
		if (IsStarted("ShowPopup"))
		{
			platform.etceteraDisplayed = true;
			platform.ShowPopup(title, message, buttons);
		}
	}

	/// <summary>
	/// Shows a native prompt with one field; the text comes as PromptWithOneFieldFinishedEvent.
	/// </summary>
	public static void ShowPrompt(string title, string message, string placeHolder, bool autocomplete)
	{
		ShowPrompt(title, message, new string[] { placeHolder }, autocomplete);
	}

	/// <summary>
	/// Shows a native prompt with two fields; the texts come as PromptWithTwoFieldFinishedEvent.
	/// </summary>
	public static void ShowPrompt(string title, string message, string placeHolder1, string placeHolder2, bool autocomplete)
	{
		ShowPrompt(title, message, new string[] { placeHolder1, placeHolder2 }, autocomplete);
	}

	/// <summary>
	/// Shows a native prompt with one field per place holder. Banners and ads wait until it closes.
	/// </summary>
	public static void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		if (IsStarted("ShowPrompt"))
		{
			platform.etceteraDisplayed = true;
			platform.ShowPrompt(title, message, placeHolders, autocomplete);
		}
	}

	/// <summary>
	/// Shows the update popup for the store's version.
	/// </summary>
	public static void ShowUpdatePopup()
	{
		if (IsStarted("ShowUpdatePopup"))
		{
			platform.etceteraDisplayed = true;
			platform.ShowUpdatePopup();
		}
	}

	/// <summary>
	/// Shows the mail composer; false when mail cannot be shown.
	/// </summary>
	public static bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		return IsStarted("ShowMailComposer") && platform.ShowMailComposer(toAddress, subject, text, isHTML);
	}

	/// <summary>
	/// Shows the mail composer with an attachment; false when mail cannot be shown.
	/// </summary>
	public static bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		return IsStarted("ShowMailComposerWithAttachment") && platform.ShowMailComposerWithAttachment(filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
	}

	/// <summary>
	/// Shows the Aidem prompt now.
	/// </summary>
	public static void ShowAidemPrompt()
	{
		if (IsStarted("ShowAidemPrompt"))
		{
			platform.ShowAidemPrompt(true);
		}
	}

	#endregion

	#region Propeller

	/// <summary>
	/// Launches Propeller; false when it cannot.
	/// </summary>
	public static bool LaunchPropeller()
	{
		return IsStarted("LaunchPropeller") && platform.LaunchPropeller();
	}

	/// <summary>
	/// Launches Propeller after a match; false when it cannot.
	/// </summary>
	public static bool LaunchPropellerAferMatch(int score)
	{
		return IsStarted("LaunchPropellerAferMatch") && platform.LaunchPropellerAferMatch(score);
	}

	/// <summary>
	/// Asks Propeller's challenge count.
	/// </summary>
	public static void GetChallengeCounts()
	{
		if (IsStarted("GetChallengeCounts"))
		{
			platform.GetChallengeCounts();
		}
	}

	#endregion
}
