/*
 * Routes the shared plugin calls to iOS back ends. Ads go through a table of ad providers keyed by
 * short codes, while Game Center, in-app purchases, native popups and the propeller calls each go
 * to one helper component. Initialize reads settings and provider keys from a bundle plist,
 * creates a GameObject for each provider under this transform, and wires provider events back to
 * handlers here and in the base class. Banners are shown by walking an ad sequence until one
 * provider accepts, and a provider's banner failure starts a retry coroutine that uses a fallback
 * sequence or the last banner parameters. Once the remote configuration is ready, listed providers
 * can be disabled by OS version, and a shared semaphore lets providers suppress the next
 * return-from-background handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IOSPluginManager : PlatformPluginManager
{
    /// <summary>
    /// Maps each provider code ("CB", "RM", "MM", "AdMob", "MP", "MN") to the one or two plist
    /// values ParsePlist read for it. InitProviders indexes every code directly, so all six entries
    /// must exist before it runs, and an empty required value makes it skip creating that provider.
    /// </summary>
    private Dictionary<string, string[]> providerKey;
    private GameCenterProvider gameCenter;
    private StoreKitProvider storeKit;
    private IOSEtceteraProvider etcetera;
    private PropellerSDKProvider propeller;
    /// <summary>
    /// actualAd and actualMoreGames are set only when a show call succeeds, so after a failed
    /// attempt they still name the previous ad.
    /// </summary>
    protected Ad actualAd;
    protected Ad actualMoreGames;
    /// <summary>
    /// Banner of the last successful TryShowBanner call; HideBanner and the methods that open
    /// full-screen content use its Name to find the provider whose banner must be hidden.
    /// </summary>
    protected Ad actualBanner;

    /// <summary>
    /// Blocked by providers through BlockBackFromBackground, then read and unblocked by
    /// OnApplicationPause, so one block suppresses exactly one resume.
    /// </summary>
    private Semafor backgroundSemafor;

    private void Start()
    {

    }
    private void Update()
    {
    }

    public override bool IsSocialGamingSignedIn()
    {
        Logger.Log("Not implemented on IOS");
        // Returns true unconditionally, so callers never see a signed-out state on this platform.
        return true;
    }
    #region INIT
    /// <summary>
    /// The call order is required: providerKey must exist before InitPlist because ParsePlist adds
    /// to it, and InitPlist must finish before InitProviders, which indexes providerKey by code.
    /// backgroundSemafor is created before any provider can raise its background event, and the
    /// ready handler is attached before base.Initialize runs.
    /// </summary>
    public override void Initialize()
    {
        providerKey = new Dictionary<string, string[]>();
        Logger.Log("initialize ios");
        InitPlist();
        backgroundSemafor = new Semafor();
        InitProviders();
        PluginManager.PluginManagerIsReadyEvent += OnXmlIsReady;
        base.Initialize();
    }
    #endregion
    #region INTERSTITIAL

    /// <summary>
    /// Shows the banner
    /// </summary>
    /// <param name="bannerParameters">
    /// Extended parameters for placment banners from different providers on screen.Banners can be placed at bottom/top i center.
    ///  IOS version cast this call on original call with same banner parametes,but banner sequces on apple devices are utilize as single array values by order.</param>
    public override void ShowBanner(BannerParameters bannerParameters)
    {
        // The base call runs first. The pending retry is then stopped by name, which in Unity only
        // affects coroutines started with the same string, as OnBannerIsNotShown starts it.
        base.ShowBanner(bannerParameters);
        StopCoroutine("TryShowBannerAgainCoroutine");
        // Tries ads in sequence order until a provider accepts. i is checked only after a failure
        // and breaks once it exceeds Count, so with Count 3 the loop makes up to five
        // TryShowBanner calls before giving up.
        if (IsShowingBannerPossible())
        {
            Ad banner = bannerSequence.GetNextAd();
            int i = 0;
            while (!TryShowBanner(banner, bannerParameters))
            {
                if (i > bannerSequence.Count) { break; }
                banner = bannerSequence.GetNextAd();
                i++;
            }
        }
        // Reset and recorded even when nothing was shown, so the retry coroutine starts with a
        // fresh fallback count and reuses these parameters.
        failBannerCounter = 0;
        lastBannerParameters = bannerParameters;
    }
    /// <summary>
    /// Banner with different variant
    /// </summary>
    /// <param name="bannerVariant">Banner sequence from remote catalog</param>
    /// <param name="bannerParameters">Banner with specific sequence</param>
    public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
    {
        base.ShowBannerWithVariant(bannerVariant, bannerParameters);
        Logger.Log("ShowBannerWithVariant");
        // Falls back to the default bannerSequence when there is no variant table or the name is
        // not a key in it; otherwise the named sequence goes through the same try-until-accepted
        // loop as ShowBanner.
        AdSequenceReader sequenceToUse = bannerSequence;
        if (bannerSequences == null)
        {
            Logger.Log("There is no collections with sequnces application will use standard banner sequence");
        }
        else if (!bannerSequences.ContainsKey(bannerVariant))
        {
            Logger.Log("There is no sequence on server with this name, please check xml with configuration application will use standard banner sequence");
        }
        else
        {
            Logger.Log("Using " + bannerVariant + " sequnece");
            sequenceToUse = bannerSequences[bannerVariant];
        }
        if (IsShowingBannerPossible())
        {
            Ad banner = sequenceToUse.GetNextAd();
            int i = 0;
            while (!TryShowBanner(banner, bannerParameters))
            {
                if (i > sequenceToUse.Count) { break; }
                banner = sequenceToUse.GetNextAd();
                i++;
            }
        }
        failBannerCounter = 0;
        lastBannerParameters = bannerParameters;
    }
    /// <summary>
    /// Hides the banner
    /// Hides last banner displayed by plugin
    /// It is the responsibility of the programmer to keep track of repeated calls or calls when a banner wasnt actually displayed
    /// </summary>
    public override void HideBanner()
    {
        base.HideBanner();
        // Returns quietly when there is no provider table, no banner name has been recorded, the
        // name is unknown or that provider is disabled. Only the provider that showed the last
        // banner is asked to hide; bannerShowed is cleared by OnBannerHide when a provider raises
        // BannerHideEvent.
        if (adsProviders == null || string.IsNullOrEmpty(actualBanner.Name)) { return; }
        if (!adsProviders.ContainsKey(actualBanner.Name)) { return; }
        if (!adsProviders[actualBanner.Name].IsProviderEnable) { return; }
        adsProviders[actualBanner.Name].HideBanner();
    }
    /// <summary>
    /// Blocks all ads
    /// When called prevents from showing new ads and hides all ads that may be visible(interstitial,MoreGames, Banner)
    /// To unlock ads use <see cref="UnlockAllAds()"/>
    /// </summary>
    public override void BlockAllAds()
    {
        base.BlockAllAds();
    }

    /// <summary>
    /// Unlocks all ads
    /// When called allows to show ads.
    /// </summary>
    public override void UnlockAllAds()
    {
        base.UnlockAllAds();
    }
    /// <summary>
    /// Called for one ad of a sequence and returns false so the caller can move on to the next.
    /// ad.Name must be a key of adsProviders, because it is indexed here without a ContainsKey
    /// check.
    /// </summary>
    protected override bool TryShowAd(Ad ad)
    {

        // A visible banner is hidden first, so the interstitial does not open over it.
        if (bannerIsVisible && bannerShowed)
        {
            adsProviders[actualBanner.Name].HideBanner();
        }
        // A provider disabled by OnXmlIsReady refuses here without trying to show anything.
        if (!adsProviders[ad.Name].IsProviderEnable)
        {
            Logger.Log(ad.Name + " provider is disable");
            return false;
        }
        bool isShowed = false;
        // Location-aware providers get the ad's Location first. If that call fails, or there is no
        // location, or the provider lacks location support, the plain ShowAd call is tried.
        if (!string.IsNullOrEmpty(ad.Location) && adsProviders[ad.Name] is ILocationAdsProvider)
        {
            isShowed = ((ILocationAdsProvider)adsProviders[ad.Name]).ShowAdWithLocation(ad.Location);
        }
        if (!isShowed)
        {

            isShowed = adsProviders[ad.Name].ShowAd();
        }

        if (isShowed)
        {
            actualAd = ad;

        }
        return isShowed;
    }
    /// <summary>
    /// Same flow as TryShowAd, but for the more-games unit, and it records actualMoreGames on
    /// success.
    /// </summary>
    protected override bool TryShowMoreGames(Ad ad)
    {
        if (bannerIsVisible && bannerShowed)
        {
            adsProviders[actualBanner.Name].HideBanner();
        }
        if (!adsProviders[ad.Name].IsProviderEnable)
        {

            Logger.Log(ad.Name + " provider is disable");
            return false;
        }
        Logger.Log("TryShowMoreGames(" + ad.Name + ")");

        bool isShowed = false;
        if (!string.IsNullOrEmpty(ad.Location) && adsProviders[ad.Name] is ILocationAdsProvider)
        {
            isShowed = ((ILocationAdsProvider)adsProviders[ad.Name]).ShowMoreGamesWithLocation(ad.Location);
        }
        if (!isShowed)
        {
            isShowed = adsProviders[ad.Name].ShowMoreGames();
        }

        if (isShowed)
        {
            actualMoreGames = ad;

        }

        return isShowed;
    }

    #endregion
    #region GAMECENTER
    /// <summary>
    /// Game Center screens open only when IsShowingLeaderboardPossible allows. A visible banner is
    /// hidden first, and gameCenterDisplayed is set, which keeps banners and further Game Center
    /// screens from opening while it stays true.
    /// </summary>
    public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {

        if (IsShowingLeaderboardPossible())
        {

            if (bannerIsVisible && bannerShowed)
            {
                adsProviders[actualBanner.Name].HideBanner();
            }
            gameCenter.ShowLeaderboard(leaderboardId, timeScope);
            gameCenterDisplayed = true;
        }
    }
    public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {

        if (IsShowingLeaderboardPossible())
        {

            if (bannerIsVisible && bannerShowed)
            {
                adsProviders[actualBanner.Name].HideBanner();
            }
            gameCenter.ShowLeaderboards(timeScope);
            gameCenterDisplayed = true;
        }
    }

    public override bool IsAchievementReached(string achievementId)
    {

        return gameCenter.IsAchievementReached(achievementId);
    }
    public override void ReportAchievement(string achievementId, float percent)
    {

        gameCenter.ReportAchievement(achievementId, percent);
    }
    public override void ResetAchievements()
    {

        gameCenter.ResetAchievements();
    }

    /// <summary>
    /// Uses the same gate and sets the same gameCenterDisplayed flag as the leaderboard calls.
    /// </summary>
    public override void ShowAchievements()
    {

        if (IsShowingLeaderboardPossible())
        {

            if (bannerIsVisible && bannerShowed)
            {
                adsProviders[actualBanner.Name].HideBanner();
            }
            gameCenter.ShowAchievements();
            gameCenterDisplayed = true;
        }
    }
    public override void ReportScore(int score, string leaderboardId)
    {

        gameCenter.ReportScore(score, leaderboardId);
    }
    /// <summary>
    /// Returns nothing; the rank arrives through GetWorldRankSucesfullEvent or
    /// GetWorldRankFailEvent, which InitProviders wires to the base handlers.
    /// </summary>
    public override void GetWorldRank(string leaderboard)
    {

        gameCenter.GetWorldRank(leaderboard);
    }

    public override string GetGameCenterPlayerName()
    {

        return gameCenter.GetGameCenterPlayerName();
    }
    #endregion
    #region STOREKIT
    /// <summary>
    /// The store calls only forward to storeKit. Purchase, restore and init outcomes come back
    /// through the storeKit events wired in InitProviders, for example PurchaseSucesfullEvent to
    /// OnPurchaseSucesfull.
    /// </summary>
    public override void InitInapps(string[] keys)
    {

        storeKit.InitInapps(keys);
    }
    public override void BuyInapp(string key)
    {

        storeKit.BuyInapp(key);
    }
    public override bool IsInappBought(string key)
    {

        return storeKit.IsInappBought(key);
    }
    public override void RestoreInapps()
    {

        storeKit.RestoreInapps();
    }
    public override void DisplayAppInStore(string appId)
    {

        storeKit.DisplayAppInStore(appId);
    }

    #endregion
    #region ETC
    /// <summary>
    /// Forwarded to etcetera; the button choice or cancel comes back through PopupButtonClickEvent
    /// or PopupCancelledEvent.
    /// </summary>
    public override void ShowPopup(string title, string message, string[] buttons)
    {

        etcetera.ShowPopup(title, message, buttons);
    }
    /// <summary>
    /// One-field and two-field prompt results both reach the same OnPromptFinished handler.
    /// </summary>
    public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
    {
        etcetera.ShowPrompt(title, message, placeHolders, autocomplete);
    }
    public override void ShowUpdatePopup()
    {
        // Passes the store version and message held in the base fields actualVersionOnAppstore and
        // updateString; the outcome comes back through UpdatePopupFinnishedEvent.
        etcetera.ShowUpdatePopup(actualVersionOnAppstore, updateString);
    }
    public override bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Logger.Log("IOSPluginManager ShowMailComposer");
        return etcetera.ShowMailComposer(toAddress, subject, text, isHTML);
    }
    public override bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
    {
        Logger.Log("ShowMailComposerWithAttachment ShowMailComposer");
        return etcetera.ShowMailComposerWithAttachment(filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
    }
    public override string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {

        return storeKit.GetInappPrice(key, getFormattedPrice, out priceSymbol);
    }
    public override string GetAppLink()
    {

        // Built from the appId read from the plist in ParsePlist, so the link only holds a real id
        // after Initialize.
        return "https://itunes.apple.com/app/id" + appId;
    }

    #endregion
    #region PROPELERADS
    /// <summary>
    /// The propeller calls forward directly; failures, GUI end, match start and challenge counts
    /// come back through the propeller events wired in InitProviders.
    /// </summary>
    public override bool LaunchPropeller()
    {
        return propeller.LaunchPropeller();
    }
    public override bool LaunchPropellerAferMatch(int score)
    {
        return propeller.LaunchPropellerAferMatch(score);
    }
    public override void GetChallengeCounts()
    {
        propeller.GetChallengeCounts();
    }
    #endregion
    #region HANDLIGN BACK FROM BACKGROUND
    public override void OnApplicationPause(bool pause)
    {
        base.OnApplicationPause(pause);

        // Only the resume case, pause false, is handled. If a provider blocked the semaphore,
        // OnBackFromBackground is skipped for this resume. The semaphore is unblocked either way,
        // so the following resume is handled normally.
        if (!pause)//JESTEM NA POWROCIIE
        {

            if (!backgroundSemafor.IsBlocked)
            {
                OnBackFromBackground();
            }
            backgroundSemafor.Unblock();

        }

    }
    /// <summary>
    /// Hooked to FalseBackFromBackgroundEvent on the gameCenter, storeKit and etcetera helpers and
    /// on most ad providers in InitProviders.
    /// </summary>
    private void BlockBackFromBackground()
    {
        backgroundSemafor.Block();
    }
    #endregion
    #region PLUGINMANAGER AD,BANNER, GAMECENTER,STOREKIT CALLBACK EVENTS
    private void OnXmlIsReady()
    {
        // Unsubscribes first so the check runs once per Initialize. Nothing happens unless both
        // remote parameters are non-empty.
        PluginManager.PluginManagerIsReadyEvent -= OnXmlIsReady;
        if (!string.IsNullOrEmpty(PluginManager.GetRemoteParameter("DISABLED_AD_PROVIDERS")) && !string.IsNullOrEmpty(PluginManager.GetRemoteParameter("OS_VERSION_TO_DISABLE_PROVIDERS")))
        {
            // The version is split on commas or dots and read as major plus minor tenths: "7.1"
            // gives parts "7" and "1", so 7 + 1 * 0.1 = 7.1. An unparsable major part logs and
            // returns with every provider left enabled, and a missing or unparsable minor part
            // leaves only the major value.
            string[] parts = PluginManager.GetRemoteParameter("OS_VERSION_TO_DISABLE_PROVIDERS").Split(new char[] { ',', '.' });
            if (parts.Length <= 0)
            {
                Logger.Log("OnXmlIsReady wrong version in parameter OS_VERSION_TO_DISABLE_PROVIDERS");
                return;
            }
            float disabledVersionFloat = 0;
            float floatPart;
            if (float.TryParse(parts[0], out floatPart))
            {

                disabledVersionFloat = floatPart;
                if (parts.Length > 1 && float.TryParse(parts[1], out floatPart))
                {
                    disabledVersionFloat += floatPart * 0.1f;

                }
            }
            else
            {
                Logger.Log("OnXmlIsReady parsing version problem in parameter OS_VERSION_TO_DISABLE_PROVIDERS");
                return;

            }
            // Devices below that version keep every provider.
            if (PlistAndAppVerReader.GetOSVersion() < disabledVersionFloat)
            {
                Logger.Log("Device Version=" + PlistAndAppVerReader.GetOSVersion() + " deisbaled version=" + disabledVersionFloat);
                Logger.Log("OnXmlIsReady correct version, all providers are enable");
                return;
            }
            // On devices at or above it, each code in the semicolon-separated list, for example
            // "RM;MM", has IsProviderEnable cleared, and codes not in adsProviders are skipped.
            string[] providers = PluginManager.GetRemoteParameter("DISABLED_AD_PROVIDERS").Split(new char[] { ';' });
            for (int i = 0; i != providers.Length; i++)
            {
                if (adsProviders == null)
                {
                    break;
                }
                if (!adsProviders.ContainsKey(providers[i]))
                {
                    continue;
                }
                adsProviders[providers[i]].IsProviderEnable = false;
            }
        }
    }
    public void OnBannerHide()
    {
        // Clearing bannerShowed lets IsShowingBannerPossible allow the next banner.
        bannerShowed = false;
    }
    public void OnBannerIsNotShown()
    {
        Logger.Log("FAIL WITH BANNER");
        // bannerShowed must be cleared before the coroutine starts, or IsShowingBannerPossible
        // would refuse the retry. Only providers wired to BannerIsNotShownEvent in InitProviders
        // can start this retry.
        bannerShowed = false;
        StartCoroutine("TryShowBannerAgainCoroutine");
    }
    #endregion
    #region PRIVATE METHODS

    /// <summary>
    /// With no SAVE_BANNERS_SEQUENCE it waits 10 seconds and calls ShowBanner again with the last
    /// parameters, which also resets failBannerCounter. With a fallback sequence it retries at once
    /// until failBannerCounter reaches that sequence's Count, then pauses 10 seconds and resets the
    /// counter.
    /// </summary>
    private IEnumerator TryShowBannerAgainCoroutine()
    {
        if (PluginManager.GetRemoteParameter("SAVE_BANNERS_SEQUENCE") == string.Empty)
        {
            yield return new WaitForSeconds(10.0f);
        }
        else
        {
            // With a fallback Count of 2 and each retry succeeding on its first ad, the first
            // failure retries at once and leaves the counter at 1. The second also retries at once
            // and leaves it at 2. The third waits 10 seconds, resets to 0 and retries.
            if (failBannerCounter >= saveBannersSequence.Count)
            {
                yield return new WaitForSeconds(10.0f);
                failBannerCounter = 0;
            }
        }
        Logger.Log("TRY SHOW SAVE BANNER with actual banner with fail");
        if (PluginManager.GetRemoteParameter("SAVE_BANNERS_SEQUENCE") != string.Empty)
        {
            if (IsShowingBannerPossible())
            {
                Ad banner = saveBannersSequence.GetNextAd();
                int i = 0;
                while (!TryShowBanner(banner, lastBannerParameters))
                {
                    if (i > saveBannersSequence.Count) { break; }
                    banner = saveBannersSequence.GetNextAd();
                    // Each failed fallback attempt adds to the counter on top of the increment
                    // after the loop, so a run of failures reaches Count sooner and brings on the
                    // 10-second pause.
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
    /// Returns false with no state change when the code is unknown, the provider is disabled or the
    /// provider refuses. When haveAdditionalParameters is set, the suggested size and the
    /// showOnlyInSuggestedSize flag are passed; otherwise only the position is passed. Success sets
    /// bannerShowed and actualBanner.
    /// </summary>
    public bool TryShowBanner(Ad banner, BannerParameters bannerParameters)
    {
        if (!adsProviders.ContainsKey(banner.Name))
        {
            return false;
        }
        if (!adsProviders[banner.Name].IsProviderEnable)
        {
            return false;
        }
        if (bannerParameters.haveAdditionalParameters)
        {

            if (!adsProviders[banner.Name].ShowBanner(bannerParameters.position, bannerParameters.aditinalParameters.suggestedSize, bannerParameters.aditinalParameters.showOnlyInSuggestedSize))
            {
                return false;
            }
        }
        else
        {
            if (!adsProviders[banner.Name].ShowBanner(bannerParameters.position))
            {
                return false;
            }
        }
        bannerShowed = true;
        actualBanner = banner;
        return true;
    }
    /// <summary>
    /// Checks in this order and logs the first reason to refuse: remote XML not yet read, manager
    /// not initialized, a banner already showing, an interstitial or more-games unit open, all ads
    /// blocked, a Game Center screen, a popup, or a purchase in progress.
    /// </summary>
    public bool IsShowingBannerPossible()
    {
        if (!isXMLReaded)
        {
            Logger.Log("XML is not readed, wait for reading xml or error from server");
            return false;
        }
        if (!isInitialized)
        {
            Logger.Log("Plugin Manager is still not initialized, wiat some moment, initialization in progress.");
            return false;
        }
        if (bannerShowed)
        {
            Logger.Log("Now banner is showed, we will dont show same banner twice");
            return false;
        }
        if (adShowed.IsBlocked || moreGamesShowed)
        {

            Logger.Log("Now " + ((moreGamesShowed) ? "More Games Ad" : "Ad") + " is displayed wait before showing banner");

            return false;
        }
        if (blockAllAds)
        {
            Logger.Log("Now all ads are blocked, we must wait before showing banner");
            return false;
        }
        if (gameCenterDisplayed)
        {
            Logger.Log("Now GameCenter is displayed must wait some time before showing banner");
            return false;
        }
        if (etceteraDisplayed)
        {
            Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
            return false;
        }
        if (buyingInAppInProgress)
        {
            Logger.Log("Now Buying of InApp is in progress  must wait some time before showing banner");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Unlike banners, leaderboards ignore blocked ads; the Game Center, popup and purchase checks
    /// still apply.
    /// </summary>
    public bool IsShowingLeaderboardPossible()
    {
        if (adShowed.IsBlocked || moreGamesShowed)
        {
            Logger.Log("Now " + ((moreGamesShowed) ? "More Games Ad" : "Ad") + " is displayed must wait some time before ad will hide");
            return false;
        }
        if (blockAllAds)
        {
            Logger.Log("Now all ads are blocked, we must wait for unlock of ads");
        }
        if (gameCenterDisplayed)
        {
            Logger.Log("Now GameCenter is displayed must wait some time before game center will hide");
            return false;
        }
        if (etceteraDisplayed)
        {
            Logger.Log("Now etcetera is displayedmust wait some time before game center will hide");
            return false;
        }
        if (buyingInAppInProgress)
        {
            Logger.Log("Now Buying of InApp is in progress  must wait some time before purchase finished");
            return false;
        }
        return true;
    }
    #endregion
    #region INIT
    /// <summary>
    /// Each provider is a new GameObject carrying its component. Its Initialize receives this
    /// transform, and its events are wired to handlers here or in the base class. Providers that
    /// need keys are created only when their required providerKey values are non-empty, while "IA",
    /// "LinkPopup" and "Empty" are always added to adsProviders.
    /// </summary>
    private void InitProviders()
    {
        #region GAMECENTER
        GameObject gameCenterObject = new GameObject("GameCenterProivider", typeof(GameCenterProvider));
        gameCenter = gameCenterObject.GetComponent<GameCenterProvider>();
        gameCenter.Initialize(transform);
        gameCenter.GetWorldRankFailEvent += OnGetWorldRankFail;
        gameCenter.GetWorldRankSucesfullEvent += OnGetWorldRankSucesfull;
        gameCenter.FalseBackFromBackgroundEvent += BlockBackFromBackground;
        #endregion
        #region STOREKIT
        GameObject storeKitObject = new GameObject("StoreKitProivider", typeof(StoreKitProvider));
        storeKit = storeKitObject.GetComponent<StoreKitProvider>();
        storeKit.Initialize(transform);
        storeKit.PurchaseSucesfullEvent += OnPurchaseSucesfull;
        storeKit.PurchaseFailEvent += OnPurchaseFail;
        storeKit.RestoreInappsFailEvent += OnRestoreInappsFail;
        storeKit.RestoreInappsSuccessfullEvent += OnRestoreInappsSuccesssfull;
        storeKit.FalseBackFromBackgroundEvent += BlockBackFromBackground;
        storeKit.InitInappsSuccessfullEvent += OnInitInappsSuccessfull;
        #endregion
        #region ETCETERA
        GameObject etceteraObject = new GameObject("EtceteraProvider", typeof(IOSEtceteraProvider));
        etcetera = etceteraObject.GetComponent<IOSEtceteraProvider>();
        etcetera.Initialize(transform);
        etcetera.PopupButtonClickEvent += OnPopupClick;
        etcetera.PopupCancelledEvent += OnPopupCancelled;
        etcetera.PromptCancelledEvent += OnPromptCancelled;
        etcetera.PromptWithOneFieldFinishedEvent += OnPromptFinished;
        etcetera.PromptWithTwoFieldFinishedEvent += OnPromptFinished;
        etcetera.UpdatePopupFinnishedEvent += OnUpdatePopupFinnished;
        etcetera.FalseBackFromBackgroundEvent += BlockBackFromBackground;
        #endregion
        // The propeller helper is not wired to BlockBackFromBackground, unlike the other three
        // helpers.
        GameObject propellerObject = new GameObject("PropellerSDKProvider", typeof(PropellerSDKProvider));
        propeller = propellerObject.GetComponent<PropellerSDKProvider>();
        propeller.Initialize(transform);
        propeller.FailEvent += OnPropellerFail;
        propeller.EndGUIEvent += OnPropellerEndGUI;
        propeller.StartMatchEvent += OnPropellerStartMatch;
        propeller.UpdateChallengeCountEvent += OnPropellerUpdateChallengeCount;
        #region ADSPROVIDERS
        // adsProviders is rebuilt from scratch. Its codes are the keys that banner and ad names
        // must match in TryShowBanner and TryShowAd.
        adsProviders = new Dictionary<string, IAdsProvider>();
        if (providerKey["CB"][0] != string.Empty && providerKey["CB"][1] != string.Empty)
        {

            GameObject cbObject = new GameObject("ChartBoostProivider", typeof(IOSChartBoostProvider));
            adsProviders.Add("CB", cbObject.GetComponent<IOSChartBoostProvider>());
            adsProviders["CB"].Initialize(transform, providerKey["CB"]);
            adsProviders["CB"].EndOfAdEvent += EndOfAd;
            adsProviders["CB"].AdFailEvent += AdFail;
            adsProviders["CB"].EndOfMoreGamesEvent += EndOfMoreGames;
            adsProviders["CB"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
        }
        else
        {
            Logger.Log("WARNING Chartboost ID IS EMPTY");
        }
        if (providerKey["RM"][0] != string.Empty)
        {

            GameObject rmObject = new GameObject("RevMobProvider", typeof(IOSRevmobProvider));
            adsProviders.Add("RM", rmObject.GetComponent<IOSRevmobProvider>());
            adsProviders["RM"].Initialize(transform, providerKey["RM"]);
            adsProviders["RM"].EndOfAdEvent += EndOfAd;
            adsProviders["RM"].AdFailEvent += AdFail;
            adsProviders["RM"].EndOfMoreGamesEvent += EndOfMoreGames;
            adsProviders["RM"].BannerIsNotShownEvent += OnBannerIsNotShown;
            adsProviders["RM"].BannerHideEvent += OnBannerHide;
            adsProviders["RM"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
            // With a non-empty RM key, three entries are added. "RM" gets full event wiring. "rm"
            // shares the same key array with no events wired. "FRM" takes no keys and also raises
            // touch disable and enable events.
            GameObject smallRmObject = new GameObject("SmallRevMobProvider", typeof(IOSSmallRevmobProvider));
            adsProviders.Add("rm", smallRmObject.GetComponent<IOSSmallRevmobProvider>());
            adsProviders["rm"].Initialize(transform, providerKey["RM"]);

            GameObject fastRmObject = new GameObject("FastRevMobProvider", typeof(IOSFastRevmobProvider));
            adsProviders.Add("FRM", fastRmObject.GetComponent<IOSFastRevmobProvider>());
            adsProviders["FRM"].Initialize(transform, null);
            adsProviders["FRM"].EndOfAdEvent += EndOfAd;
            adsProviders["FRM"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
            ((IOSFastRevmobProvider)adsProviders["FRM"]).DisableAllTouchesEvent += OnDisableAllTouches;
            ((IOSFastRevmobProvider)adsProviders["FRM"]).EnableAllTouchesEvent += OnEnableAllTouches;
        }
        else
        {
            Logger.Log("WARNING Revmob ID IS EMPTY");
        }
        GameObject iAdObject = new GameObject("iAdProvider", typeof(IOSiAdProvider));
        adsProviders.Add("IA", iAdObject.GetComponent<IOSiAdProvider>());
        adsProviders["IA"].Initialize(transform, null);
        adsProviders["IA"].EndOfAdEvent += EndOfAd;
        adsProviders["IA"].AdFailEvent += AdFail;
        adsProviders["IA"].EndOfMoreGamesEvent += EndOfMoreGames;
        adsProviders["IA"].BannerHideEvent += OnBannerHide;
        adsProviders["IA"].FalseBackFromBackgroundEvent += BlockBackFromBackground;

        // Needs both the banner and the interstitial id.
        if (providerKey["MM"][0] != string.Empty && providerKey["MM"][1] != string.Empty)
        {
            GameObject mmObject = new GameObject("MdotMProvider", typeof(IOSMdotMProvider));
            adsProviders.Add("MM", mmObject.GetComponent<IOSMdotMProvider>());
            adsProviders["MM"].Initialize(transform, providerKey["MM"]);
            adsProviders["MM"].EndOfAdEvent += EndOfAd;
            adsProviders["MM"].AdFailEvent += AdFail;
            adsProviders["MM"].EndOfMoreGamesEvent += EndOfMoreGames;
            adsProviders["MM"].BannerHideEvent += OnBannerHide;
            adsProviders["MM"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
        }
        else
        {
            Logger.Log("WARNING MdotM ID IS EMPTY");
        }
        GameObject linkPopupObject = new GameObject("LinkPopupProvider", typeof(IOSLinkPopupProvider));
        adsProviders.Add("LinkPopup", linkPopupObject.GetComponent<IOSLinkPopupProvider>());
        adsProviders["LinkPopup"].Initialize(transform, null);
        adsProviders["LinkPopup"].EndOfAdEvent += EndOfAd;
        adsProviders["LinkPopup"].FalseBackFromBackgroundEvent += BlockBackFromBackground;

        // This provider is wired to events but is not added to adsProviders here.
        GameObject valvitixAdsObject = new GameObject("ValvitixAdsProvider", typeof(ValvitixAdsProvider));
        IAdsProvider valvitixAdsProvider = valvitixAdsObject.GetComponent<ValvitixAdsProvider>();
        valvitixAdsProvider.Initialize(transform, null);
        valvitixAdsProvider.EndOfAdEvent += EndOfAd;
        valvitixAdsProvider.BannerIsNotShownEvent += OnBannerIsNotShown;
        valvitixAdsProvider.BannerHideEvent += OnBannerHide;
        // Must run after the "CB" and "RM" blocks, because it hands those providers to
        // bubbleManager when they implement ICustomAdsProvider; providers that were not created
        // are left unset.
        if (ValvitixBanner.Instance != null && ValvitixBanner.Instance.bubbleManager != null)
        {
            if (adsProviders.ContainsKey("CB") && adsProviders["CB"] is ICustomAdsProvider)
            {
                ValvitixBanner.Instance.bubbleManager.chartboost = adsProviders["CB"] as ICustomAdsProvider;
            }
            if (adsProviders.ContainsKey("RM") && adsProviders["RM"] is ICustomAdsProvider)
            {
                ValvitixBanner.Instance.bubbleManager.revmob = adsProviders["RM"] as ICustomAdsProvider;
            }
        }
        else
        {
            Logger.Log("ValvitixBanner od BubbleManager is not initialized");

        }

        if (providerKey["AdMob"][0] != string.Empty)
        {
            GameObject admobProviderObject = new GameObject("AdMobAdsProvider", typeof(IOSAdMobProvider));
            adsProviders.Add("AdMob", admobProviderObject.GetComponent<IOSAdMobProvider>());
            adsProviders["AdMob"].Initialize(transform, providerKey["AdMob"]);
            // Only the two banner events are wired for this provider.
            adsProviders["AdMob"].BannerIsNotShownEvent += OnBannerIsNotShown;
            adsProviders["AdMob"].BannerHideEvent += OnBannerHide;
        }
        else
        {
            Logger.Log("WARNING AdMob ID IS EMPTY");
        }


        // Needs both the banner and the interstitial id that ParsePlist picked by screen size.
        if (providerKey["MP"][0] != string.Empty && providerKey["MP"][1] != string.Empty)
        {
            GameObject mopubObject = new GameObject("MoPubAdsProvider", typeof(IOSMoPubProvider));
            adsProviders.Add("MP", mopubObject.GetComponent<IOSMoPubProvider>());
            adsProviders["MP"].Initialize(transform, providerKey["MP"]);
            adsProviders["MP"].BannerIsNotShownEvent += OnBannerIsNotShown;
            adsProviders["MP"].BannerHideEvent += OnBannerHide;
            adsProviders["MP"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
            adsProviders["MP"].EndOfAdEvent += EndOfAd;
            adsProviders["MP"].AdFailEvent += AdFail;

        }
        if (providerKey["MN"][0] != string.Empty)
        {
            GameObject mnObject = new GameObject("mNectarAdsProvider", typeof(IOSmNectarProvider));
            adsProviders.Add("MN", mnObject.GetComponent<IOSmNectarProvider>());
            adsProviders["MN"].Initialize(transform, providerKey["MN"]);
            adsProviders["MN"].FalseBackFromBackgroundEvent += BlockBackFromBackground;
            adsProviders["MN"].EndOfAdEvent += EndOfAd;
            adsProviders["MN"].AdFailEvent += AdFail;

        }

        GameObject emptyObject = new GameObject("EmptyAdProvider", typeof(EmptyAdProvider));
        // This entry is always present, so a sequence naming "Empty" always finds a table entry.
        adsProviders.Add("Empty", emptyObject.GetComponent<EmptyAdProvider>());
        adsProviders["Empty"].Initialize(transform, null);
        adsProviders["Empty"].EndOfAdEvent += EndOfAd;
        adsProviders["Empty"].BannerHideEvent += OnBannerHide;
        #endregion
    }

    private void InitPlist()
    {
        // Reads the plist named after the bundle identifier into a string map. ParsePlist must
        // succeed for providerKey to hold all six codes that InitProviders indexes.
        Dictionary<string, string> plist = PlistAndAppVerReader.GetPlistDict(PlistAndAppVerReader.GetBundleIdentifier());

        if (!ParsePlist(plist))
        {
            Debug.LogError("ERROR WHILE PARSING PLIST : " + PlistAndAppVerReader.GetBundleIdentifier() + ".plist , check this plist, you must add this to xcode manualy, but this is in xcode catalog");
            Application.Quit();
        }

        Logger.Log("Initialization params from plist");
        localParameters = plist;

    }
    /// <summary>
    /// The first missing or unparsable entry makes it return false at once, leaving providerKey
    /// with only the codes added so far. providerKey.Add throws on a repeated code, so this relies
    /// on Initialize creating a fresh dictionary before each call.
    /// </summary>
    private bool ParsePlist(Dictionary<string, string> plist)
    {
        string key = null;
        string[] keys = null;
        string platform = null;
        // The version string and its parsed parts are set before any plist check, so they exist
        // even when parsing fails.
        actualVersion = string.Empty + PlistAndAppVerReader.GetAppVersion();
        actualVersionParts = ParseVersion(actualVersion);
        Logger.Log("ACTUAL VERSIN IS " + actualVersion);

        // The out parameter writes straight into the static Logger.DEBUG flag.
        if (!TryParseBool(plist, "debug", out Logger.DEBUG)) { return false; }
        if (!TryParseBool(plist, "isLandscape", out isLandscape)) { return false; }
        if (!TryParseFloat(plist, "xmlUpdateInterval_hours", out xmlUpdateIntervalHours)) { return false; }
        if (!TryGetString(plist, "appId", out appId)) { return false; }
        if (!TryGetString(plist, "xmlUrl", out xmlUrl)) { return false; }

        key = "CB";
        keys = new string[2];
        if (!TryGetString(plist, "ChartBoost_appId", out keys[0])) { return false; }
        if (!TryGetString(plist, "ChartBoost_appSignature", out keys[1])) { return false; }
        providerKey.Add(key, keys);

        key = "RM";
        keys = new string[1];
        if (!TryGetString(plist, "RevMob_id", out keys[0])) { return false; }
        providerKey.Add(key, keys);

        key = "MM";
        keys = new string[2];
        if (!TryGetString(plist, "MdotM_appid_Banners", out keys[0])) { return false; }
        if (!TryGetString(plist, "MdotM_appid_Interestitials", out keys[1])) { return false; }
        providerKey.Add(key, keys);

        key = "AdMob";
        keys = new string[1];
        if (!TryGetString(plist, "AdMob_id", out keys[0])) { return false; }
        providerKey.Add(key, keys);

        key = "MP";//MOPUB
        keys = new string[2];
        platform = "iphone";
        // When either screen dimension equals 1024 or 2048, the "ipad" keys are read, otherwise
        // the "iphone" keys. For example, a 2048 by 1536 screen reads "MoPub_ipad_banner" and
        // "MoPub_ipad_interestitial".
        if (Screen.width == 1024 || Screen.height == 1024 || Screen.width == 2048 || Screen.height == 2048)//IPAD
        {
            platform = "ipad";
        }
        Logger.Log("GET MoPub parameters for " + platform);

        if (!TryGetString(plist, "MoPub_" + platform + "_banner", out keys[0])) { return false; }
        if (!TryGetString(plist, "MoPub_" + platform + "_interestitial", out keys[1])) {  return false; }
        Logger.Log("GET MoPub parameters for " + platform + " COMPLETED");
        providerKey.Add(key, keys);

        key = "MN";//mNectar
        keys = new string[1];
        if (!TryGetString(plist, "mNectar_id", out keys[0])) { return false; }
        providerKey.Add(key, keys);

        return true;
    }
    #endregion
}
