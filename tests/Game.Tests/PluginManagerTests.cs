/*
 * Exercises the plugin manager on Android through the same static calls the game makes, and reads
 * the outcome from the captured log and the raised events. Start can mark SDK networks as failing
 * before the test scene is built, so fallback paths run. Native callbacks are fed in with Send,
 * and remote config with Remote. PlayerLoop.Run lets asynchronous steps finish: ads ending,
 * networks failing, purchases answering. While an ad, dialog, purchase or game-service view is
 * showing, further ad requests are refused until it closes.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 3: the plugin manager on Android in the PluginManagerTest scene, driven through PluginManager
/// as the game calls it; native callbacks are sent as the host's `send`.
/// </summary>
public class PluginManagerTests : TestWorld
{
	/// <summary>
	/// The Android scene with the shipped parameters; failing SDKs are down from the start.
	/// </summary>
	private static void Start(params string[] failingSdks)
	{
		ResetWorld(RuntimePlatform.Android);
		foreach (string sdk in failingSdks)
		{
			// Failures have to be registered before the scene is built so the networks are already
			// down when the manager starts.
			SdkNetwork.Fail(sdk);
		}
		PluginManagerTestScene.Build();
		PlayerLoop.Run(0.5f);
	}

	[Fact]
	public void StartReadsParametersAndRemoteConfigThenTheButtonHearsReady()
	{
		Start();
		Assert.True(PluginManager.IsPluginManagerReady);
		Assert.Equal("FALSE", PluginManager.GetRemoteParameter("UPDATE_POPUP_ON"));
		Assert.Equal(1, Count("Init inapps successfull"));

		// Clicks the test scene's on-screen button; its handler logs once the manager is ready.
		GUI.HostClick(100, 30);
		PlayerLoop.Frame();
		Assert.Contains("PLUGIN MANAGER IS ON SCENE", log.ToString());
		Assert.Equal(1, Count("PLUGIN MANAGER IS READY"));
	}

	[Fact]
	public void AdIsShownEndsAndTheNextOneIsAllowed()
	{
		Start();
		PluginManager.ShowAdIfPossible();
		// The second request is refused because the first ad is still showing, so only one
		// interstitial is logged.
		PluginManager.ShowAdIfPossible();
		Assert.Equal(1, Count("[Chartboost] showInterstitial"));
		Assert.Contains("Now Ad is displayed", log.ToString());

		// After 1.5 s the ad has ended, and the next request goes to the next network in the
		// sequence.
		PlayerLoop.Run(1.5f);
		PluginManager.ShowAdIfPossible();
		Assert.Contains("End of ad", log.ToString());
		Assert.Contains("[PlayHaven] Request(ad)", log.ToString());
	}

	[Fact]
	public void FailingNetworkGivesWayToTheNext()
	{
		Start("Chartboost");
		PluginManager.ShowAdIfPossible();
		// The failing network reports asynchronously, and the walk moves on to the next entry.
		PlayerLoop.Run(0.5f);
		Assert.Contains("Ad failed", log.ToString());
		Assert.Contains("[PlayHaven] Request(ad)", log.ToString());
	}

	[Theory]
	[InlineData("background", "[PlayHaven] Request(ad)")]
	[InlineData("BACKground", "[PlayHaven] Request(ad)")]
	[InlineData("main_menu", "[RevMob] ShowFullscreen()")]
	[InlineData("anything", "[Chartboost] showInterstitial")]
	public void VariantPicksItsSequenceOrTheStandardOne(string variant, string shown)
	{
		Start();
		PluginManager.ShowAdWithVariant(variant);
		Assert.Contains(shown, log.ToString());
	}

	[Fact]
	public void WalkStopsAfterCountPlusTwoTries()
	{
		Start("Chartboost");
		// Two entries, neither of which can show: count + 2 = 4 tries alternate between them,
		// giving 2 each.
		Remote("<key>AD_SEQUENCE</key><string>AdMob;Nope</string><key>AD_SEQUENCE_CB</key><string>CB</string>");
		PluginManager.ShowAdIfPossible();
		Assert.Equal(2, Count("Ad AdMob is not shown"));
		Assert.Equal(2, Count("No ad provider Nope"));

		// Asynchronous failures count too: one CB, tried three times.
		PluginManager.ShowAdWithVariant("CB");
		PlayerLoop.Run(1f);
		// A one-entry sequence gets 1 + 2 = 3 tries even when each failure arrives later.
		Assert.Equal(3, Count("DO NOT HAS CACHED INTERESTITIAL"));
		PluginManager.ShowAdIfPossible();
		// A new request walks the standard sequence again for four more tries, bringing the first
		// entry to 4.
		Assert.Equal(4, Count("Ad AdMob is not shown"));
	}

	[Fact]
	public void BannerFallsBackToTheNextProviderAndHides()
	{
		Start("AdMob");
		PluginManager.ShowBanner(BannerPosition.up_center);
		PlayerLoop.Run(0.3f);
		// The first banner network is down, so the request moves to the next one at the matching
		// top-center position.
		Assert.Contains("[AdMob] failedToReceiveAd", log.ToString());
		Assert.Contains("[MoPub] createBanner(local-mopub-big-banner, TOP_CENTER): created", log.ToString());

		// Only output after this point is checked, so the destroy comes from HideBanner.
		int before = log.ToString().Length;
		PluginManager.HideBanner();
		Assert.Contains("[MoPub] destroyBanner()", log.ToString().Substring(before));
	}

	[Fact]
	public void BlockStopsAdsAndBannersUnlockBringsTheBannerBack()
	{
		Start();
		PluginManager.ShowBanner();
		// Blocking takes down the banner that is already up and refuses the interstitial requested
		// afterward.
		PluginManager.BlockAllAds();
		PluginManager.ShowAdIfPossible();
		Assert.Contains("[AdMob] destroyBanner()", log.ToString());
		Assert.Contains("Now all ads are blocked", log.ToString());
		Assert.Equal(0, Count("[Chartboost] showInterstitial"));

		// Unlocking shows the banner again without another ShowBanner call.
		PluginManager.UnlockAllAds();
		Assert.Contains("[MoPub] createBanner", log.ToString());
		PluginManager.ShowAdIfPossible();
		Assert.Equal(1, Count("[Chartboost] showInterstitial"));
	}

	[Fact]
	public void MoreGamesWalkTheirSequence()
	{
		Start();
		PluginManager.ShowMoreGames();
		// Refused while the more-games view is showing.
		PluginManager.ShowAdIfPossible();
		Assert.Contains("Now More Games Ad is displayed", log.ToString());
		PlayerLoop.Run(1.5f);
		// Once it closes, one request logs calls to both networks in the more-games sequence.
		PluginManager.ShowMoreGames();
		Assert.Contains("[Chartboost] showMoreApps()", log.ToString());
		Assert.Contains("[RevMob] OpenAdLink()", log.ToString());
	}

	[Fact]
	public void WorldRankComesFromReportedScores()
	{
		Start();
		string rank = null;
		PluginManager.GetWorldRankSucesfullEvent += r => rank = r;
		PluginManager.ShowLeaderboards(LeaderboardTimeScope.all);
		PluginManager.ShowAchievements();
		Assert.Contains("Now GameCenter is displayed", log.ToString());
		// Closing the game service's view brings the app back.
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		PluginManager.ShowAchievements();
		PluginManager.ReportScore(120, "leaderboardID_Normal");
		PluginManager.GetWorldRank("leaderboardID_Normal");
		PlayerLoop.Run(0.5f);
		Assert.Contains("[PlayGames] showLeaderboards()", log.ToString());
		Assert.Contains("[PlayGames] showAchievements()", log.ToString());
		// A single reported score of 120 puts this player first.
		Assert.Equal("1", rank);
	}

	[Fact]
	public void UnpaidPurchaseFailsAndHoldsBannersUntilItAnswers()
	{
		Start();
		bool failed = false;
		PluginManager.PurchaseInappFailEvent += key => failed = true;
		PluginManager.BuyInapp("TEST_INAPP");
		// Banner requests wait while the purchase is in progress.
		PluginManager.ShowBanner();
		Assert.Contains("Now Buying of InApp is in progress", log.ToString());

		PlayerLoop.Run(0.5f);
		Assert.True(failed);
		Assert.False(PluginManager.IsInappBought("TEST_INAPP"));
		PluginManager.ShowBanner();
		Assert.Contains("[AdMob] createBanner", log.ToString());
	}

	[Fact]
	public void DialogsWaitForTheirAnswer()
	{
		Start();
		string answer = null;
		PluginManager.PopupButtonClickEvent += b => answer = b;
		PluginManager.PromptWithOneFieldFinishedEvent += t => answer = t;
		PluginManager.PromptWithTwoFieldFinishedEvent += (a, b) => answer = a + "&" + b;
		PluginManager.PromptCancelledEvent += () => answer = "cancelled";

		PluginManager.ShowPopup("t", "m", new string[] { "Yo", "Not YO" });
		PluginManager.ShowAdIfPossible();
		Assert.Contains("Now etcetera is displayed", log.ToString());
		// Send fakes the native callback; the pending dialog and the ad block end only on its
		// answer.
		Send("EtceteraAndroidManager", "alertButtonClicked", "Yo");
		Assert.Equal("Yo", answer);
		PluginManager.ShowPrompt("t", "m", "p", true);
		Send("EtceteraAndroidManager", "promptFinishedWithText", "typed");
		Assert.Equal("typed", answer);
		PluginManager.ShowPrompt("t", "m", "p1", "p2", true);
		// The two fields come back as one string split on "|||".
		Send("EtceteraAndroidManager", "twoFieldPromptFinishedWithText", "a|||b");
		Assert.Equal("a&b", answer);
		PluginManager.ShowPrompt("t", "m", "p", true);
		Send("EtceteraAndroidManager", "promptCancelled", "");
		Assert.Equal("cancelled", answer);

		PluginManager.ShowAdIfPossible();
		Assert.Contains("[Chartboost] showInterstitial", log.ToString());
	}

	[Fact]
	public void ResumeAsksForTheBackgroundAdUnlessAProviderLeftTheApp()
	{
		Start();
		int backs = 0;
		PluginManager.BackFromBackgroundEvent += () => backs++;
		PluginManager.ShowLeaderboards(LeaderboardTimeScope.all);
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		// Returning from the game-service view does not count as coming back from the background.
		Assert.Equal(0, backs);

		GUI.HostClick(100, 30);
		PlayerLoop.Frame();
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		// A plain pause and resume raises the event once and requests the background ad.
		Assert.Equal(1, backs);
		Assert.Contains("[PlayHaven] Request(ad)", log.ToString());
	}

	[Fact]
	public void AndroidAnswersMailLinkStoreAndAidem()
	{
		Start();
		// Mail composing is not offered here, so the call returns false.
		Assert.False(PluginManager.ShowMailComposer("a@b.example", "s", "t", false));
		Assert.Equal("market://details?id=com.example.game", PluginManager.GetAppLink());
		PluginManager.DisplayAppInStore("id");
		PluginManager.ShowAidemPrompt();
		Assert.Contains("DisplayAppInStore NOT IMPLEMENTED FOR ANDROID", log.ToString());
		Assert.Contains("no Aidem provider", log.ToString());
	}

	[Fact]
	public void ParameterLookUps()
	{
		Start();
		Assert.Equal("local-leaderboard-normal", PluginManager.GetLocalParameter("leaderboardID_Normal"));
		// A missing local key gives null, but a missing remote key gives an empty string.
		Assert.Null(PluginManager.GetLocalParameter("nope"));
		Assert.Equal("inapp_FunMode", PluginManager.GetLocalParameterKey("com.example.game.funmode"));
		Assert.Null(PluginManager.GetLocalParameterKey("nope"));
		Assert.Equal(string.Empty, PluginManager.GetRemoteParameter("nope"));
	}

	[Fact]
	public void NewerStoreVersionShowsTheUpdatePopupAndAFailedReadStillEnds()
	{
		Start();
		// A store version newer than the app's opens the update popup with the remote text.
		Remote("<key>ACTUAL_VERSION_ON_APPSTORE</key><string>1.0.1</string><key>UPDATE_STRING</key><string>new</string><key>UPDATE_POPUP_ON</key><string>TRUE</string>");
		Assert.Contains("What's new in 1.0.1", log.ToString());

		int ready = 0;
		PluginManager.PluginManagerIsReadyEvent += () => ready++;
		PluginManager.RefreshConfig("missing-remote-config.xml");
		PlayerLoop.Run(0.2f);
		Assert.Contains("Remote configuration read failed", log.ToString());
		// Even the failed read ends with the ready event, so the counter reaches 2.
		Assert.Equal(2, ready);
	}
}
