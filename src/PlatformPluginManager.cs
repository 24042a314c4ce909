using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Base of the Android, iOS and editor plugin managers. It holds the state they share (providers,
/// parameters, sequences, the flags that gate banners and ads), reads the remote configuration,
/// walks the ad and more-games sequences, and turns the providers' callbacks into the
/// IPlatformPluginManager events.
/// </summary>
public abstract class PlatformPluginManager : MonoBehaviour, IPlatformPluginManager
{
	#region events

	/// <summary>
	/// Raised when a provider's full-screen view takes the touches.
	/// </summary>
	public event AdAction DisableAllTouchesEvent;

	/// <summary>
	/// Raised when a provider's full-screen view gives the touches back.
	/// </summary>
	public event AdAction EnableAllTouchesEvent;

	/// <summary>
	/// Raised with the player's rank (as text) on a leaderboard.
	/// </summary>
	public event AdActionString GetWorldRankSucesfullEvent;

	/// <summary>
	/// Raised when the rank could not be read.
	/// </summary>
	public event AdAction GetWorldRankFailEvent;

	/// <summary>
	/// Raised when the player comes back to the app (not from a provider's own view).
	/// </summary>
	public event AdAction BackFromBackgroundEvent;

	/// <summary>
	/// Raised each time a read of the remote configuration ends, well or not.
	/// </summary>
	public event AdAction PluginManagerIsReadyEvent;

	/// <summary>
	/// Raised with the in-app key of a purchase that went through.
	/// </summary>
	public event AdActionString PurchaseSucesfullEvent;

	/// <summary>
	/// Raised with the in-app key of a purchase that failed.
	/// </summary>
	public event AdActionString PurchaseFailEvent;

	/// <summary>
	/// Raised when bought in-apps were restored.
	/// </summary>
	public event AdAction RestoreInappsSuccessfullEvent;

	/// <summary>
	/// Raised when restoring bought in-apps failed.
	/// </summary>
	public event AdAction RestoreInappsFailEvent;

	/// <summary>
	/// Raised when the store answered the in-app list.
	/// </summary>
	public event AdAction InitInappsSuccessfullEvent;

	/// <summary>
	/// Raised with the text of the popup button the player pressed.
	/// </summary>
	public event AdActionString PopupButtonClickEvent;

	/// <summary>
	/// Raised when a popup was closed without a button.
	/// </summary>
	public event AdAction PopupCancelledEvent;

	/// <summary>
	/// Raised with the text typed into a one-field prompt.
	/// </summary>
	public event AdActionString PromptWithOneFieldFinishedEvent;

	/// <summary>
	/// Raised with the texts typed into a two-field prompt.
	/// </summary>
	public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;

	/// <summary>
	/// Raised when a prompt was cancelled.
	/// </summary>
	public event AdAction PromptCancelledEvent;

	/// <summary>
	/// Raised when the update popup is closed or was not needed.
	/// </summary>
	public event AdAction UpdatePopupFinnishedEvent;

	/// <summary>
	/// Propeller's failure (OnPropellerFail).
	/// </summary>
	public event AdAction PropellerFailEvent;

	/// <summary>
	/// Propeller's GUI closed (OnPropellerEndGUI).
	/// </summary>
	public event AdAction PropellerEndGUIEvent;

	/// <summary>
	/// Propeller's match start (OnPropellerStartMatch).
	/// </summary>
	public event AdAction PropellerStartMatchEvent;

	/// <summary>
	/// Propeller's challenge count (OnPropellerUpdateChallengeCount).
	/// </summary>
	public event AdActionInt PropellerUpdateChallengeCountEvent;

	#endregion

	#region state

	/// <summary>
	/// The registered ad providers by the names the sequences use.
	/// </summary>
	protected Dictionary<string, IAdsProvider> adsProviders;

	/// <summary>
	/// The local parameters (ids, keys, in-app and leaderboard ids) the manager read at start.
	/// </summary>
	protected Dictionary<string, string> localParameters;

	/// <summary>
	/// The parameters of the last remote configuration read.
	/// </summary>
	protected Dictionary<string, string> remoteParameters = new Dictionary<string, string>();

	/// <summary>
	/// The app's store id.
	/// </summary>
	protected string appId;

	/// <summary>
	/// Where the remote configuration is read from: a file path or URL on this machine.
	/// </summary>
	protected string xmlUrl;

	/// <summary>
	/// Hours between two reads of the remote configuration; 0 or less reads it once.
	/// </summary>
	protected float xmlUpdateIntervalHours;

	/// <summary>
	/// The app runs in landscape.
	/// </summary>
	protected bool isLandscape;

	/// <summary>
	/// The app's own version, e.g. "1.0".
	/// </summary>
	protected string actualVersion;

	/// <summary>
	/// The numbers of actualVersion.
	/// </summary>
	protected int[] actualVersionParts = new int[0];

	/// <summary>
	/// The version the store offers, from the remote configuration.
	/// </summary>
	protected string actualVersionOnAppstore;

	/// <summary>
	/// What the update brings, from the remote configuration.
	/// </summary>
	protected string updateString;

	/// <summary>
	/// Held from the moment an ad is shown until its EndOfAd or AdFail.
	/// </summary>
	protected Semafor adShowed = new Semafor();

	/// <summary>
	/// The banner providers in turn (remote BANNER_SEQUENCE).
	/// </summary>
	protected AdSequenceReader bannerSequence = NewSequence(string.Empty);

	/// <summary>
	/// The banner providers tried after a banner failed (remote SAVE_BANNERS_SEQUENCE).
	/// </summary>
	protected AdSequenceReader saveBannersSequence = NewSequence(string.Empty);

	/// <summary>
	/// Banner sequences by variant (remote BANNER_SEQUENCE_&lt;VARIANT&gt;), variant case ignored.
	/// </summary>
	protected Dictionary<string, AdSequenceReader> bannerSequences = new Dictionary<string, AdSequenceReader>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// The full-screen ad providers in turn (remote AD_SEQUENCE).
	/// </summary>
	protected AdSequenceReader adSequence = NewSequence(string.Empty);

	/// <summary>
	/// Ad sequences by variant (remote AD_SEQUENCE_&lt;VARIANT&gt;), variant case ignored.
	/// </summary>
	protected Dictionary<string, AdSequenceReader> adSequences = new Dictionary<string, AdSequenceReader>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// The more-games providers in turn (remote MORE_GAMES_SEQUENCE).
	/// </summary>
	protected AdSequenceReader moreGamesSequence = NewSequence(string.Empty);

	/// <summary>
	/// Failed banners counted by the managers' save-banner retry.
	/// </summary>
	protected int failBannerCounter;

	/// <summary>
	/// The parameters of the last banner request, for the retries.
	/// </summary>
	protected BannerParameters lastBannerParameters;

	/// <summary>
	/// A provider shows a banner.
	/// </summary>
	protected bool bannerShowed;

	/// <summary>
	/// The game wants a banner (between ShowBanner and HideBanner).
	/// </summary>
	protected bool bannerIsVisible;

	/// <summary>
	/// A more-games page is up.
	/// </summary>
	protected bool moreGamesShowed;

	/// <summary>
	/// BlockAllAds was called and UnlockAllAds not yet.
	/// </summary>
	protected bool blockAllAds;

	/// <summary>
	/// The game service's own view is up; a resume ends it.
	/// </summary>
	protected bool gameCenterDisplayed;

	/// <summary>
	/// A native popup or prompt is up; PluginManager sets it when it opens one.
	/// </summary>
	protected internal bool etceteraDisplayed;

	/// <summary>
	/// A purchase was started and has not answered yet; PluginManager sets it when it starts one.
	/// </summary>
	protected internal bool buyingInAppInProgress;

	/// <summary>
	/// The manager and its providers are set up.
	/// </summary>
	protected bool isInitialized;

	/// <summary>
	/// A read of the remote configuration has ended, well or not.
	/// </summary>
	protected bool isXMLReaded;

	/// <summary>
	/// Two ads in a row; the editor manager clears it when the manager is ready. Nothing reads it.
	/// </summary>
	protected bool doubleAdsOn;

	/// <summary>
	/// The sequence of the ad request in progress, null when none.
	/// </summary>
	private AdSequenceReader adRequestSequence;

	/// <summary>
	/// Tries left to the ad request in progress.
	/// </summary>
	private int adRequestTriesLeft;

	/// <summary>
	/// TryShowAd is running, so an AdFail raised inside it is left to the walk.
	/// </summary>
	private bool walkingAds;

	/// <summary>
	/// An AdFail came while TryShowAd was running.
	/// </summary>
	private bool adFailedInWalk;

	#endregion

	#region parameters

	/// <summary>
	/// The parameters of the last remote configuration read.
	/// </summary>
	public Dictionary<string, string> RemoteParameters
	{
		get
		{
			return remoteParameters;
		}
	}

	/// <summary>
	/// The local parameters the manager read at start.
	/// </summary>
	public Dictionary<string, string> LocalParameters
	{
		get
		{
			return localParameters;
		}
	}

	/// <summary>
	/// True once the manager is set up and a remote configuration read has ended.
	/// </summary>
	public bool IsPluginManagerReady
	{
		get
		{
			return isInitialized && isXMLReaded;
		}
	}

	/// <summary>
	/// The value of key, false when it is missing (value is then null).
	/// </summary>
	protected bool TryGetString(Dictionary<string, string> parameters, string key, out string value)
	{
		value = null;
		if (parameters == null || !parameters.ContainsKey(key))
		{
			Logger.Log("Missing parameter " + key);
			return false;
		}

		value = parameters[key];
		return true;
	}

	/// <summary>
	/// The value of key as a bool ("true"/"false" in any case, or the plist "YES"/"NO"); false when it
	/// is missing or neither.
	/// </summary>
	protected bool TryParseBool(Dictionary<string, string> parameters, string key, out bool value)
	{
		value = false;
		string text;
		if (!TryGetString(parameters, key, out text) || text == null)
		{
			return false;
		}

		if (bool.TryParse(text.Trim(), out value))
		{
			return true;
		}

		if (text.Trim().ToUpperInvariant() == "YES" || text.Trim().ToUpperInvariant() == "NO")
		{
			value = text.Trim().ToUpperInvariant() == "YES";
			return true;
		}

		Logger.Log("Parameter " + key + " is not a bool: " + text);
		return false;
	}

	/// <summary>
	/// The value of key as a number with a '.' decimal point; false when it is missing or not a number.
	/// </summary>
	protected bool TryParseFloat(Dictionary<string, string> parameters, string key, out float value)
	{
		value = 0f;
		string text;
		if (!TryGetString(parameters, key, out text) || text == null)
		{
			return false;
		}

		if (!float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			Logger.Log("Parameter " + key + " is not a number: " + text);
			return false;
		}

		return true;
	}

	/// <summary>
	/// The numbers of a dotted version: "1.2.10" gives {1, 2, 10}; a part that is not a number counts
	/// as 0; null or "" gives no parts.
	/// </summary>
	protected int[] ParseVersion(string version)
	{
		if (string.IsNullOrEmpty(version))
		{
			return new int[0];
		}

		string[] parts = version.Trim().Split('.');
		int[] numbers = new int[parts.Length];
		for (int i = 0; i != parts.Length; i++)
		{
			int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]);
		}

		return numbers;
	}

	/// <summary>
	/// True when version is higher than than, part by part; missing parts count as 0.
	/// </summary>
	private static bool IsNewer(int[] version, int[] than)
	{
		int length = Math.Max(version.Length, than.Length);
		for (int i = 0; i != length; i++)
		{
			int a = i < version.Length ? version[i] : 0;
			int b = i < than.Length ? than[i] : 0;
			if (a != b)
			{
				return a > b;
			}
		}

		return false;
	}

	#endregion

	#region initialization and remote configuration

	/// <summary>
	/// Runs last in the managers' Initialize, once the local parameters and providers are in place:
	/// marks the manager initialised and starts reading the remote configuration.
	/// </summary>
	public virtual void Initialize()
	{
		IsInitialized();
		StartCoroutine("ReadRemoteConfig");
	}

	/// <summary>
	/// Marks the manager initialised.
	/// </summary>
	public void IsInitialized()
	{
		isInitialized = true;
	}

	/// <summary>
	/// Reads the remote configuration again now, from xmlUrl.
	/// </summary>
	public void RefreshConfig()
	{
		StopCoroutine("ReadRemoteConfig");
		StartCoroutine("ReadRemoteConfig");
	}

	/// <summary>
	/// Reads the remote configuration again now, from configUrl, which is kept for later reads.
	/// </summary>
	public void RefreshConfig(string configUrl)
	{
		xmlUrl = configUrl;
		RefreshConfig();
	}

	/// <summary>
	/// Reads the plist at xmlUrl, applies it, marks the XML read (also after an error) and raises the
	/// ready event; then again every xmlUpdateIntervalHours hours of game time.
	/// </summary>
	private IEnumerator ReadRemoteConfig()
	{
		while (true)
		{
			if (string.IsNullOrEmpty(xmlUrl))
			{
				Logger.Log("No xmlUrl in the local parameters, remote configuration is not read");
			}
			else
			{
				Logger.Log("Reading remote configuration from " + xmlUrl);
				WWW www = new WWW(xmlUrl);
				yield return www;

				if (!string.IsNullOrEmpty(www.error))
				{
					Logger.Log("Remote configuration read failed: " + www.error);
				}
				else
				{
					try
					{
						ApplyRemoteConfig(PlistSimpleReader.LoadPlist(www.text));
					}
					catch (XmlException e)
					{
						Logger.Log("Remote configuration is not a plist: " + e.Message);
					}
				}
			}

			isXMLReaded = true;
			OnPluginManagerIsReady();

			if (xmlUpdateIntervalHours <= 0f)
			{
				yield break;
			}

			yield return new WaitForSeconds(xmlUpdateIntervalHours * 3600f);
		}
	}

	/// <summary>
	/// Takes the remote parameters, builds the sequences from them and shows the update popup when the
	/// store's version is newer than the app's.
	/// </summary>
	private void ApplyRemoteConfig(Dictionary<string, string> parameters)
	{
		remoteParameters = parameters;

		bannerSequence = NewSequence(RemoteParameter("BANNER_SEQUENCE"));
		saveBannersSequence = NewSequence(RemoteParameter("SAVE_BANNERS_SEQUENCE"));
		adSequence = NewSequence(RemoteParameter("AD_SEQUENCE"));
		moreGamesSequence = NewSequence(RemoteParameter("MORE_GAMES_SEQUENCE"));

		bannerSequences = new Dictionary<string, AdSequenceReader>(StringComparer.OrdinalIgnoreCase);
		adSequences = new Dictionary<string, AdSequenceReader>(StringComparer.OrdinalIgnoreCase);
		foreach (KeyValuePair<string, string> parameter in parameters)
		{
			if (parameter.Key.StartsWith("BANNER_SEQUENCE_"))
			{
				bannerSequences[parameter.Key.Substring("BANNER_SEQUENCE_".Length)] = NewSequence(parameter.Value);
			}
			else if (parameter.Key.StartsWith("AD_SEQUENCE_"))
			{
				adSequences[parameter.Key.Substring("AD_SEQUENCE_".Length)] = NewSequence(parameter.Value);
			}
		}

		actualVersionOnAppstore = RemoteParameter("ACTUAL_VERSION_ON_APPSTORE");
		updateString = RemoteParameter("UPDATE_STRING");

		if (IsNewer(ParseVersion(actualVersionOnAppstore), actualVersionParts))
		{
			Logger.Log("Version " + actualVersionOnAppstore + " is in the store, this is " + actualVersion);
			etceteraDisplayed = true;
			ShowUpdatePopup();
		}
	}

	/// <summary>
	/// The remote parameter key, or "" when it is missing.
	/// </summary>
	private string RemoteParameter(string key)
	{
		string value;
		if (remoteParameters == null || !remoteParameters.TryGetValue(key, out value) || value == null)
		{
			return string.Empty;
		}

		return value;
	}

	/// <summary>
	/// A sequence read from its AdSequenceReader text ("" gives an empty one).
	/// </summary>
	private static AdSequenceReader NewSequence(string sequence)
	{
		AdSequenceReader reader = new AdSequenceReader();
		reader.LoadAdSequence(sequence);
		return reader;
	}

	#endregion

	#region ads

	/// <summary>
	/// Shows the next ad of the standard sequence when no ad, more-games page, block, game service
	/// view, popup or purchase stands in the way. The rate-app offer is not part of these managers, so
	/// rateIsAppAvaileable is not read.
	/// </summary>
	public void ShowAdIfPossible(bool rateIsAppAvaileable)
	{
		ShowAdFromSequence(adSequence);
	}

	/// <summary>
	/// Shows the next ad of the variant's sequence (AD_SEQUENCE_&lt;VARIANT&gt;, case ignored), or of the
	/// standard one when the remote configuration has none for it.
	/// </summary>
	public void ShowAdWithVariant(string adVariant)
	{
		AdSequenceReader sequence;
		if (adVariant == null || !adSequences.TryGetValue(adVariant, out sequence))
		{
			Logger.Log("There is no ad sequence for variant " + adVariant + ", the standard ad sequence is used");
			sequence = adSequence;
		}

		ShowAdFromSequence(sequence);
	}

	/// <summary>
	/// Starts an ad request on sequence: at most Count + 2 tries, as the banner walk.
	/// </summary>
	private void ShowAdFromSequence(AdSequenceReader sequence)
	{
		if (!IsShowingAdPossible())
		{
			return;
		}

		adRequestSequence = sequence;
		adRequestTriesLeft = sequence.Count + 2;
		TryNextAd();
	}

	/// <summary>
	/// Tries the next ads of the request in progress until one is shown. Names the platform did not
	/// register are skipped. adShowed is held while an ad is up; when no try is left, a banner the
	/// game wants comes back.
	/// </summary>
	private void TryNextAd()
	{
		while (adRequestSequence != null && adRequestTriesLeft > 0)
		{
			adRequestTriesLeft--;
			Ad ad = adRequestSequence.GetNextAd();
			if (adsProviders == null || !adsProviders.ContainsKey(ad.Name))
			{
				Logger.Log("No ad provider " + ad.Name + " on this platform");
				continue;
			}

			// Held before the try, so an ad that ends inside TryShowAd frees it again.
			adShowed.Block();
			walkingAds = true;
			adFailedInWalk = false;
			bool shown = TryShowAd(ad);
			walkingAds = false;

			if (shown && !adFailedInWalk)
			{
				Logger.Log("Ad " + ad.Name + " is shown");
				return;
			}

			Logger.Log("Ad " + ad.Name + " is not shown, trying the next one");
			adShowed.Unblock();
		}

		adRequestSequence = null;
		ShowBannerAgain();
	}

	/// <summary>
	/// Shows the next page of the more-games sequence, under the same gates as ads; moreGamesShowed
	/// holds until the page ends.
	/// </summary>
	public void ShowMoreGames()
	{
		if (!IsShowingAdPossible())
		{
			return;
		}

		int tries = moreGamesSequence.Count + 2;
		while (tries > 0)
		{
			tries--;
			Ad ad = moreGamesSequence.GetNextAd();
			if (adsProviders == null || !adsProviders.ContainsKey(ad.Name))
			{
				Logger.Log("No more games provider " + ad.Name + " on this platform");
				continue;
			}

			// Set before the try, so a page that ends inside TryShowMoreGames clears it again.
			moreGamesShowed = true;
			if (TryShowMoreGames(ad))
			{
				Logger.Log("More games " + ad.Name + " is shown");
				return;
			}

			moreGamesShowed = false;
		}

		ShowBannerAgain();
	}

	/// <summary>
	/// Shows the bubble ads of the scene's ValvitixBanner, if it has them.
	/// </summary>
	public void ShowInteractiveAd()
	{
		if (ValvitixBanner.Instance != null && ValvitixBanner.Instance.bubbleManager != null)
		{
			ValvitixBanner.Instance.bubbleManager.StartBubbles();
		}
	}

	/// <summary>
	/// Hides the bubble ads of the scene's ValvitixBanner, if it has them.
	/// </summary>
	public void HideInteractiveAd()
	{
		if (ValvitixBanner.Instance != null && ValvitixBanner.Instance.bubbleManager != null)
		{
			ValvitixBanner.Instance.bubbleManager.EndBubbles();
		}
	}

	/// <summary>
	/// Ads (and more games) need the XML read, the manager set up, no ad or more-games page up, no
	/// block, no game service view, popup or purchase in progress. The first failing check is logged.
	/// </summary>
	protected bool IsShowingAdPossible()
	{
		if (!isXMLReaded)
		{
			Logger.Log("XML is not readed, wait for reading xml or error from server");
			return false;
		}

		if (!isInitialized)
		{
			Logger.Log("Plugin Manager is still not initialized, wait some moment, initialization in progress.");
			return false;
		}

		if (adShowed.IsBlocked || moreGamesShowed)
		{
			Logger.Log("Now " + (moreGamesShowed ? "More Games Ad" : "Ad") + " is displayed wait before showing ad");
			return false;
		}

		if (blockAllAds)
		{
			Logger.Log("Now all ads are blocked, we must wait before showing ad");
			return false;
		}

		if (gameCenterDisplayed)
		{
			Logger.Log("Now GameCenter is displayed must wait some time before showing ad");
			return false;
		}

		if (etceteraDisplayed)
		{
			Logger.Log("Now etcetera is displayed must wait some time before showing ad");
			return false;
		}

		if (buyingInAppInProgress)
		{
			Logger.Log("Now Buying of InApp is in progress must wait some time before showing ad");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Brings back a banner the game wants and no provider shows (hidden for a full-screen view or a
	/// block).
	/// </summary>
	private void ShowBannerAgain()
	{
		if (bannerIsVisible && !bannerShowed)
		{
			ShowBanner(lastBannerParameters);
		}
	}

	/// <summary>
	/// Shows the ad on its provider; true when it is shown.
	/// </summary>
	protected abstract bool TryShowAd(Ad ad);

	/// <summary>
	/// Shows the more-games page on its provider; true when it is shown.
	/// </summary>
	protected abstract bool TryShowMoreGames(Ad ad);

	#endregion

	#region banners and blocking

	/// <summary>
	/// The game wants a banner; the managers then walk the banner sequence.
	/// </summary>
	public virtual void ShowBanner(BannerParameters bannerParameters)
	{
		bannerIsVisible = true;
	}

	/// <summary>
	/// The game wants a banner of a variant; the managers pick the variant's sequence.
	/// </summary>
	public virtual void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
	{
		bannerIsVisible = true;
	}

	/// <summary>
	/// The game wants no banner; the managers then hide the provider's.
	/// </summary>
	public virtual void HideBanner()
	{
		bannerIsVisible = false;
		bannerShowed = false;
	}

	/// <summary>
	/// Stops new ads, more-games pages and banners, and hides a banner that is up; the game's wish for
	/// a banner is kept for UnlockAllAds.
	/// </summary>
	public virtual void BlockAllAds()
	{
		blockAllAds = true;
		if (bannerShowed)
		{
			bool wanted = bannerIsVisible;
			HideBanner();
			bannerIsVisible = wanted;
		}
	}

	/// <summary>
	/// Lets ads through again and brings back a banner the game wants.
	/// </summary>
	public virtual void UnlockAllAds()
	{
		blockAllAds = false;
		ShowBannerAgain();
	}

	#endregion

	#region abstract platform calls

	/// <summary>
	/// The player is signed in to the game service.
	/// </summary>
	public abstract bool IsSocialGamingSignedIn();

	/// <summary>
	/// Shows one leaderboard.
	/// </summary>
	public abstract void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);

	/// <summary>
	/// Shows all leaderboards.
	/// </summary>
	public abstract void ShowLeaderboards(LeaderboardTimeScope timeScope);

	/// <summary>
	/// The achievement is reached.
	/// </summary>
	public abstract bool IsAchievementReached(string achievementId);

	/// <summary>
	/// Reports progress on an achievement.
	/// </summary>
	public abstract void ReportAchievement(string achievementId, float percent);

	/// <summary>
	/// Resets the achievements.
	/// </summary>
	public abstract void ResetAchievements();

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public abstract void ShowAchievements();

	/// <summary>
	/// Reports a score to a leaderboard.
	/// </summary>
	public abstract void ReportScore(int score, string leaderboardId);

	/// <summary>
	/// Asks the player's rank on a leaderboard; the answer comes as GetWorldRankSucesfullEvent or
	/// GetWorldRankFailEvent.
	/// </summary>
	public abstract void GetWorldRank(string leaderboard);

	/// <summary>
	/// The player's name on the game service.
	/// </summary>
	public abstract string GetGameCenterPlayerName();

	/// <summary>
	/// Asks the store about the in-apps of these keys.
	/// </summary>
	public abstract void InitInapps(string[] keys);

	/// <summary>
	/// Starts the purchase of an in-app.
	/// </summary>
	public abstract void BuyInapp(string key);

	/// <summary>
	/// The in-app is bought.
	/// </summary>
	public abstract bool IsInappBought(string key);

	/// <summary>
	/// Asks the store for the bought in-apps.
	/// </summary>
	public abstract void RestoreInapps();

	/// <summary>
	/// Shows an app's page of the store.
	/// </summary>
	public abstract void DisplayAppInStore(string appId);

	/// <summary>
	/// Shows a native popup with these buttons.
	/// </summary>
	public abstract void ShowPopup(string title, string message, string[] buttons);

	/// <summary>
	/// Shows a native prompt with one field per place holder.
	/// </summary>
	public abstract void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);

	/// <summary>
	/// Shows the update popup for actualVersionOnAppstore and updateString.
	/// </summary>
	public abstract void ShowUpdatePopup();

	/// <summary>
	/// Shows the mail composer; false when mail cannot be shown.
	/// </summary>
	public abstract bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML);

	/// <summary>
	/// Shows the mail composer with an attachment; false when mail cannot be shown.
	/// </summary>
	public abstract bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);

	/// <summary>
	/// The store price of an in-app.
	/// </summary>
	public abstract string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol);

	/// <summary>
	/// The link to the app in its store.
	/// </summary>
	public abstract string GetAppLink();

	/// <summary>
	/// Launches Propeller.
	/// </summary>
	public abstract bool LaunchPropeller();

	/// <summary>
	/// Launches Propeller after a match.
	/// </summary>
	public abstract bool LaunchPropellerAferMatch(int score);

	/// <summary>
	/// Asks Propeller's challenge count.
	/// </summary>
	public abstract void GetChallengeCounts();

	/// <summary>
	/// A feature of an in-app stays locked until the in-app is bought.
	/// </summary>
	public bool IsInappLock(string key)
	{
		return !IsInappBought(key);
	}

	/// <summary>
	/// The Aidem prompt: no manager registers an Aidem provider, so this only logs.
	/// </summary>
	public void ShowAidemPrompt(bool now)
	{
		Logger.Log("ShowAidemPrompt: there is no Aidem provider on this platform");
	}

	#endregion

	#region lifecycle

	/// <summary>
	/// A resume ends a game service view (it runs outside the app). The managers tell a real return
	/// from background apart from one caused by a provider.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			gameCenterDisplayed = false;
		}
	}

	#endregion

	#region provider callbacks

	/// <summary>
	/// An ad (or a more-games page reported as an ad) ended: the next ad is allowed and a banner the
	/// game wants comes back.
	/// </summary>
	protected void EndOfAd()
	{
		Logger.Log("End of ad");
		adShowed.Unblock();
		moreGamesShowed = false;
		adRequestSequence = null;
		ShowBannerAgain();
	}

	/// <summary>
	/// An ad (or a more-games page reported as an ad) failed: the request in progress goes on with the
	/// next ad of its sequence while tries are left.
	/// </summary>
	protected void AdFail()
	{
		Logger.Log("Ad failed");
		adShowed.Unblock();
		moreGamesShowed = false;
		if (walkingAds)
		{
			adFailedInWalk = true;
			return;
		}

		if (adRequestSequence != null)
		{
			TryNextAd();
		}
		else
		{
			ShowBannerAgain();
		}
	}

	/// <summary>
	/// A more-games page ended; a banner the game wants comes back.
	/// </summary>
	protected void EndOfMoreGames()
	{
		Logger.Log("End of more games");
		moreGamesShowed = false;
		ShowBannerAgain();
	}

	/// <summary>
	/// Raises BackFromBackgroundEvent.
	/// </summary>
	protected void OnBackFromBackground()
	{
		if (BackFromBackgroundEvent != null)
		{
			BackFromBackgroundEvent();
		}
	}

	/// <summary>
	/// Raises DisableAllTouchesEvent.
	/// </summary>
	protected void OnDisableAllTouches()
	{
		if (DisableAllTouchesEvent != null)
		{
			DisableAllTouchesEvent();
		}
	}

	/// <summary>
	/// Raises EnableAllTouchesEvent.
	/// </summary>
	protected void OnEnableAllTouches()
	{
		if (EnableAllTouchesEvent != null)
		{
			EnableAllTouchesEvent();
		}
	}

	/// <summary>
	/// Raises GetWorldRankFailEvent.
	/// </summary>
	protected void OnGetWorldRankFail()
	{
		Logger.Log("World rank failed");
		if (GetWorldRankFailEvent != null)
		{
			GetWorldRankFailEvent();
		}
	}

	/// <summary>
	/// Raises GetWorldRankSucesfullEvent with the rank.
	/// </summary>
	protected void OnGetWorldRankSucesfull(string rank)
	{
		Logger.Log("World rank " + rank);
		if (GetWorldRankSucesfullEvent != null)
		{
			GetWorldRankSucesfullEvent(rank);
		}
	}

	/// <summary>
	/// Raises InitInappsSuccessfullEvent.
	/// </summary>
	protected void OnInitInappsSuccessfull()
	{
		if (InitInappsSuccessfullEvent != null)
		{
			InitInappsSuccessfullEvent();
		}
	}

	/// <summary>
	/// The purchase ended well; raises PurchaseSucesfullEvent with the key.
	/// </summary>
	protected void OnPurchaseSucesfull(string key)
	{
		buyingInAppInProgress = false;
		if (PurchaseSucesfullEvent != null)
		{
			PurchaseSucesfullEvent(key);
		}
	}

	/// <summary>
	/// The purchase failed; raises PurchaseFailEvent with the key.
	/// </summary>
	protected void OnPurchaseFail(string key)
	{
		buyingInAppInProgress = false;
		if (PurchaseFailEvent != null)
		{
			PurchaseFailEvent(key);
		}
	}

	/// <summary>
	/// Raises RestoreInappsFailEvent.
	/// </summary>
	protected void OnRestoreInappsFail()
	{
		if (RestoreInappsFailEvent != null)
		{
			RestoreInappsFailEvent();
		}
	}

	/// <summary>
	/// Raises RestoreInappsSuccessfullEvent.
	/// </summary>
	protected void OnRestoreInappsSuccesssfull()
	{
		if (RestoreInappsSuccessfullEvent != null)
		{
			RestoreInappsSuccessfullEvent();
		}
	}

	/// <summary>
	/// The popup closed with a button; raises PopupButtonClickEvent with its text.
	/// </summary>
	protected void OnPopupClick(string button)
	{
		etceteraDisplayed = false;
		if (PopupButtonClickEvent != null)
		{
			PopupButtonClickEvent(button);
		}
	}

	/// <summary>
	/// The popup closed without a button; raises PopupCancelledEvent.
	/// </summary>
	protected void OnPopupCancelled()
	{
		etceteraDisplayed = false;
		if (PopupCancelledEvent != null)
		{
			PopupCancelledEvent();
		}
	}

	/// <summary>
	/// The one-field prompt closed with OK; raises PromptWithOneFieldFinishedEvent with the text.
	/// </summary>
	protected void OnPromptFinished(string text)
	{
		etceteraDisplayed = false;
		if (PromptWithOneFieldFinishedEvent != null)
		{
			PromptWithOneFieldFinishedEvent(text);
		}
	}

	/// <summary>
	/// The two-field prompt closed with OK; raises PromptWithTwoFieldFinishedEvent with the texts.
	/// </summary>
	protected void OnPromptFinished(string text1, string text2)
	{
		etceteraDisplayed = false;
		if (PromptWithTwoFieldFinishedEvent != null)
		{
			PromptWithTwoFieldFinishedEvent(text1, text2);
		}
	}

	/// <summary>
	/// The prompt was cancelled; raises PromptCancelledEvent.
	/// </summary>
	protected void OnPromptCancelled()
	{
		etceteraDisplayed = false;
		if (PromptCancelledEvent != null)
		{
			PromptCancelledEvent();
		}
	}

	/// <summary>
	/// The update popup closed or was not needed; raises UpdatePopupFinnishedEvent.
	/// </summary>
	protected void OnUpdatePopupFinnished()
	{
		etceteraDisplayed = false;
		if (UpdatePopupFinnishedEvent != null)
		{
			UpdatePopupFinnishedEvent();
		}
	}

	/// <summary>
	/// Raises PropellerFailEvent.
	/// </summary>
	protected void OnPropellerFail()
	{
		if (PropellerFailEvent != null)
		{
			PropellerFailEvent();
		}
	}

	/// <summary>
	/// Raises PropellerEndGUIEvent.
	/// </summary>
	protected void OnPropellerEndGUI()
	{
		if (PropellerEndGUIEvent != null)
		{
			PropellerEndGUIEvent();
		}
	}

	/// <summary>
	/// Raises PropellerStartMatchEvent.
	/// </summary>
	protected void OnPropellerStartMatch()
	{
		if (PropellerStartMatchEvent != null)
		{
			PropellerStartMatchEvent();
		}
	}

	/// <summary>
	/// Raises PropellerUpdateChallengeCountEvent with the count.
	/// </summary>
	protected void OnPropellerUpdateChallengeCount(int count)
	{
		if (PropellerUpdateChallengeCountEvent != null)
		{
			PropellerUpdateChallengeCountEvent(count);
		}
	}

	/// <summary>
	/// Raises PluginManagerIsReadyEvent.
	/// </summary>
	private void OnPluginManagerIsReady()
	{
		Logger.Log("Plugin manager is ready");
		if (PluginManagerIsReadyEvent != null)
		{
			PluginManagerIsReadyEvent();
		}
	}

	#endregion
}
