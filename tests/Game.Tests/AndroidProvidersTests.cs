/*
 * Drives every Android ad, banner, more-games, analytics, game-service and billing provider
 * through the static PluginManager calls in the PluginManagerTest scene, and checks the results
 * against the log lines and events those calls produce. Each test first resets the world and
 * builds the scene. It then usually overlays a remote configuration made from Entry pairs, whose
 * sequences decide which providers answer and in what order. Simulated time advanced with
 * PlayerLoop.Run lets ads close and callbacks arrive. Native answers are injected with Send, and
 * network outages with SdkNetwork.Fail.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4: every Android provider reached from the PluginManagerTest scene through PluginManager and
/// AndroidPluginManager, over the SDK stand-ins; remote sequences name the providers under test.
/// </summary>
public class AndroidProvidersTests : TestWorld
{
	/// <summary>
	/// The Android scene with the shipped parameters, then a remote configuration of these entries
	/// when given.
	/// </summary>
	private static void Start(string remoteEntries)
	{
		// The world is reset before the scene is built, so no provider, log line or event handler
		// from an earlier test can answer these calls.
		ResetWorld(RuntimePlatform.Android);
		PluginManagerTestScene.Build();
		// Half a second of loop time lets the manager finish starting with the shipped parameters
		// before any remote entries replace them.
		PlayerLoop.Run(0.5f);
		if (remoteEntries != null)
		{
			Remote(remoteEntries);
		}
	}

	[Fact]
	public void EveryNetworkShowsItsAdThenEndsAndTheNextIsAllowed()
	{
		// The sequence holds eight providers. The ninth call below wraps back to the first, which
		// is why CB is expected twice at the end.
		Start(Entry("AD_SEQUENCE", "CB;PH;RM;rm;MM;MP;AB;AL"));
		foreach (string name in new string[] { "CB", "PH", "RM", "rm", "MM", "MP", "AB", "AL" })
		{
			PluginManager.ShowAdIfPossible();
			Assert.Contains("Ad " + name + " is shown", log.ToString());
			// Six seconds is enough for each shown ad to end, so the next ShowAdIfPossible is
			// allowed instead of being refused while an ad is up.
			PlayerLoop.Run(6f);
		}

		PluginManager.ShowAdIfPossible();
		Assert.Equal(2, Count("Ad CB is shown"));
		Assert.Equal(0, Count("DO NOT HAS CACHED INTERESTITIAL"));
		// Over the whole run exactly one ShowPopup line is expected, and no line saying an ad was
		// not shown.
		Assert.Equal(1, Count("[RevMob] ShowPopup()"));
		Assert.Equal(0, Count("is not shown"));
	}

	[Fact]
	public void FastRevMobTakesTheTouchesUntilItsCross_ATapOnItOpensTheLinkAndIsNoRealReturn()
	{
		Start(Entry("AD_SEQUENCE", "FRM"));
		bool touches = true;
		int backs = 0;
		PluginManager.DisableAllTouchesEvent += () => touches = false;
		PluginManager.EnableAllTouchesEvent += () => touches = true;
		PluginManager.BackFromBackgroundEvent += () => backs++;
		Click(128, 36);

		// A tap at 640,36 shows the FRM ad, and the ad takes every touch. The tap at 1142,82
		// closes it through its cross, which gives touches back without opening the ad's link.
		Click(640, 36);
		Assert.False(touches);
		Click(1142, 82);
		Assert.True(touches);
		Assert.Equal(0, Count("[RevMob] OpenAdLink()"));

		// The second tap shows FRM again. The next tap at the same place lands on the ad itself:
		// it opens the link once, ends the ad and re-enables touches.
		Click(640, 36);
		Assert.Equal(2, Count("Ad FRM is shown"));
		Click(640, 36);
		Assert.True(touches);
		Assert.Equal(1, Count("[RevMob] OpenAdLink()"));
		// Opening the link is followed by one pause and resume that must not count as a return
		// from the background. Only the second pair raises BackFromBackgroundEvent, so backs goes
		// from 0 to 1.
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		Assert.Equal(0, backs);
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		Assert.Equal(1, backs);
	}

	[Fact]
	public void BannersOfEachNetworkShowAndHide()
	{
		Start(Entry("BANNER_SEQUENCE", "AdMob;MP;MM;AL;RM"));
		foreach (string shown in new string[] { "[AdMob] createBanner", "[MoPub] createBanner", "[MdotM] createBanner", "[AppLovin] ShowAd(", "[RevMob] banner Show()" })
		{
			PluginManager.ShowBanner(BannerPosition.bottom_center);
			PlayerLoop.Run(0.5f);
			Assert.Contains(shown, log.ToString());
			PluginManager.HideBanner();
		}

		Assert.Contains("[AppLovin] HideAd()", log.ToString());
		Assert.Contains("[RevMob] banner Release()", log.ToString());
	}

	[Fact]
	public void AFailingBannerNetworkHandsOverToTheNext()
	{
		Start(Entry("BANNER_SEQUENCE", "MM;RM"));
		// With that network failing, the banner's fail callback has to hand the request to RM, the
		// next name in BANNER_SEQUENCE.
		SdkNetwork.Fail("MdotM");
		PluginManager.ShowBanner(BannerPosition.bottom_center);
		PlayerLoop.Run(0.5f);
		Assert.Contains("MdotM LISTENER : AdDidFail", log.ToString());
		Assert.Contains("[RevMob] CreateBanner(124, 270, 320x50)", log.ToString());
		// Besides the create call in the log, the RevMob provider's own flag must say its banner
		// is up, because the hand-over leaves that provider holding the banner.
		Assert.True(((AndroidRevmobProvider)UnityEngine.Object.FindObjectOfType(typeof(AndroidRevmobProvider))).IsBannerShowed);
	}

	[Fact]
	public void MoreGamesOfEachNetwork()
	{
		Start(Entry("MORE_GAMES_SEQUENCE", "CB;RM;EB;PH;AL"));
		foreach (string shown in new string[] { "[Chartboost] showMoreApps()", "[RevMob] OpenAdLink()", "Application.OpenURL: http://android.gamesandapps.com/local-everbadge-id?source=game", "[PlayHaven] Request(moregames)", "[AppLovin] ShowInterstitial()" })
		{
			PluginManager.ShowMoreGames();
			Assert.Contains(shown, log.ToString());
			PlayerLoop.Run(6f);
		}

		PluginManager.ShowMoreGames();
		Assert.Equal(2, Count("[Chartboost] showMoreApps()"));
	}

	[Theory]
	[InlineData("Get it now!", true)]
	[InlineData("No, thanks", false)]
	public void LinkPopupAdOpensItsUrlOnGetItNowAndEndsOnEitherButton(string button, bool opened)
	{
		// Entry results are concatenated into a single remote configuration: the ad sequence and
		// the popup's title, text and link.
		Start(Entry("AD_SEQUENCE", "LinkPopup") + Entry("LINK_POPUP_TITLE", "T") + Entry("LINK_POPUP_TEXT", "M") + Entry("LINK_POPUP_URL", "http://localhost/link-test"));
		PluginManager.ShowAdIfPossible();
		// The alert lists "No, thanks" first and "Get it now!" second.
		Assert.Contains("[Etcetera] showAlert(\"T\", \"M\", [No, thanks], [Get it now!])", log.ToString());

		// Send delivers the button label as the native alert callback would.
		Send("EtceteraAndroidManager", "alertButtonClicked", button);
		// Only "Get it now!" opens the URL. Either button ends the ad, so the next
		// ShowAdIfPossible shows LinkPopup a second time.
		Assert.Equal(opened, log.ToString().Contains("Application.OpenURL: http://localhost/link-test"));
		PluginManager.ShowAdIfPossible();
		Assert.Equal(2, Count("Ad LinkPopup is shown"));
	}

	[Fact]
	public void TapjoyConnectsAndFlurrysSessionFollowsPauseAndResume()
	{
		// With no remote entries, only the shipped parameters are used.
		Start(null);
		Assert.Contains("[Tapjoy] RequestTapjoyConnect(local-tapjoy-app-id, local-tapjoy-secret)", log.ToString());
		Assert.True(TapjoyPlugin.isConnected);
		Assert.Equal(1, Count("[Flurry] onStartSession(local-flurry-id)"));

		// The analytics session follows the app's focus: pausing ends it, and resuming opens a new
		// one, so the start count goes from 1 to 2.
		PlayerLoop.Pause(true);
		Assert.Equal(1, Count("[Flurry] onEndSession()"));
		PlayerLoop.Pause(false);
		Assert.Equal(2, Count("[Flurry] onStartSession(local-flurry-id)"));
	}

	[Fact]
	public void UpdatePopupShowsOnceAndUpdateNowOpensThePlayStore()
	{
		string update = Entry("ACTUAL_VERSION_ON_APPSTORE", "1.1") + Entry("UPDATE_STRING", "new") + Entry("UPDATE_POPUP_ON", "TRUE");
		// The remote store version, the update text and the switch turning the popup on make it
		// appear once right after start.
		Start(update);
		Assert.Equal(1, Count("What's new in 1.1"));
		Send("EtceteraAndroidManager", "alertButtonClicked", "Update Now");
		Assert.Contains("Application.OpenURL: market://details?id=com.example.game", log.ToString());

		// Refreshing the configuration with the same version must not show the popup again. The
		// count stays at 1.
		PluginManager.RefreshConfig();
		PlayerLoop.Run(0.2f);
		Assert.Equal(1, Count("What's new in 1.1"));
	}

	[Fact]
	public void PlayGamesAndGoogleBillingAnswerTheirCalls()
	{
		Start(null);
		// A report at 50 percent unlocks nothing; only the report at 100 percent unlocks the
		// achievement.
		PluginManager.ReportAchievement("achievement_first", 50f);
		Assert.Equal(0, Count("[PlayGames] unlockAchievement"));
		PluginManager.ReportAchievement("achievement_first", 100f);
		Assert.Equal(1, Count("[PlayGames] unlockAchievement"));
		PluginManager.ShowLeaderboard("leaderboardID_Normal", LeaderboardTimeScope.week);
		// The game's leaderboard key is mapped to the local leaderboard id, and
		// LeaderboardTimeScope.week to its Week scope.
		Assert.Contains("[PlayGames] showLeaderboard(local-leaderboard-normal, GPGLeaderboardTimeScope_Week)", log.ToString());

		string symbol;
		Assert.NotEqual("0", PluginManager.GetInappPrice("inapp_FunMode", true, out symbol));
		PluginManager.BuyInapp("inapp_FunMode");
		PlayerLoop.Run(0.5f);
		// Starting a purchase does not by itself mark the product bought.
		Assert.False(PluginManager.IsInappBought("inapp_FunMode"));

		// After the store grants the product id, RestoreInapps marks only the matching key,
		// inapp_FunMode, as bought and leaves inapp_KidsMode unbought.
		GoogleIAB.GrantForTest("com.example.game.funmode");
		PluginManager.RestoreInapps();
		PlayerLoop.Run(0.5f);
		Assert.True(PluginManager.IsInappBought("inapp_FunMode"));
		Assert.False(PluginManager.IsInappBought("inapp_KidsMode"));
	}

	[Fact]
	public void MoPubInterstitialHoldsTheNextAdUntilItIsDismissed()
	{
		Start(Entry("AD_SEQUENCE", "MP;CB"));
		PluginManager.ShowAdIfPossible();
		PlayerLoop.Run(0.5f);
		// While the MP interstitial is up, a second request must not reach CB.
		Assert.Contains("[MoPub] showInterstitalAd(): shown", log.ToString());
		PluginManager.ShowAdIfPossible();
		Assert.Equal(0, Count("[Chartboost] showInterstitial"));

		// After another second the interstitial has been dismissed, and the next request is served
		// by CB.
		PlayerLoop.Run(1f);
		PluginManager.ShowAdIfPossible();
		Assert.Equal(1, Count("[Chartboost] showInterstitial"));
	}

	[Fact]
	public void MdotMAndAdBuddizEndTheirMoreGamesAsMoreGames()
	{
		Start(Entry("MORE_GAMES_SEQUENCE", "MM;AB"));
		int moreGames = 0;
		int ads = 0;
		// The loop order follows MORE_GAMES_SEQUENCE, so each provider gets its handlers just
		// before its own more-games screen is shown.
		foreach (System.Type type in new System.Type[] { typeof(AndroidMdotMProvider), typeof(AndroidAdbuddizProvider) })
		{
			IAdsProvider provider = (IAdsProvider)UnityEngine.Object.FindObjectOfType(type);
			provider.EndOfMoreGamesEvent += () => moreGames++;
			provider.EndOfAdEvent += () => ads++;
			PluginManager.ShowMoreGames();
			PlayerLoop.Run(6f);
		}

		// Both providers end through EndOfMoreGamesEvent and never through EndOfAdEvent. The third
		// call wraps back to MM.
		Assert.Equal(2, moreGames);
		Assert.Equal(0, ads);
		PluginManager.ShowMoreGames();
		Assert.Equal(2, Count("More games MM is shown"));
	}

	[Fact]
	public void ChartBoostShowsThePreparedCustomAd()
	{
		Start(null);
		// The callback caches an interstitial for the location after the @. ShowCustomAd then
		// shows that cached location, 7.
		Send("ChartBoostProivider", "didCacheInPlayInterestitial", "@7");
		AndroidChartBoostProvider chartBoost = (AndroidChartBoostProvider)UnityEngine.Object.FindObjectOfType(typeof(AndroidChartBoostProvider));
		Assert.True(chartBoost.ShowCustomAd());
		Assert.Contains("[Chartboost] showInterstitial(7)", log.ToString());
	}

	[Fact]
	public void BurstlyBannerNotReceivedIsReported()
	{
		ResetWorld(RuntimePlatform.Android);
		// The provider is built on its own, outside the scene, so only its own events are
		// involved.
		AndroidBurstlyProvider burstly = new GameObject("Burstly", typeof(AndroidBurstlyProvider)).GetComponent<AndroidBurstlyProvider>();
		burstly.Initialize(new string[] { "app", "banner", "", "interstitial" });
		int notShown = 0;
		burstly.BannerIsNotShownEvent += () => notShown++;
		// With that network failing, ShowBanner must raise BannerIsNotShownEvent exactly once.
		SdkNetwork.Fail("Burstly");
		burstly.ShowBanner(BannerPosition.bottom_center);
		PlayerLoop.Run(0.5f);
		Assert.Equal(1, notShown);
	}

	[Fact]
	public void FastRevMobWithoutRevMobClosesOnATapAndShowsNoMoreGames()
	{
		ResetWorld(RuntimePlatform.Android);
		// After ResetWorld no other provider exists, so FRM runs with no RevMob provider to lean
		// on.
		AndroidFastRevmobProvider fastRevMob = new GameObject("FastRevMob", typeof(AndroidFastRevmobProvider)).GetComponent<AndroidFastRevmobProvider>();
		fastRevMob.Initialize(null);
		int ends = 0;
		fastRevMob.EndOfAdEvent += () => ends++;
		fastRevMob.ShowAd();
		// Any tap on the shown ad closes it and ends it once. ShowMoreGames then reports false
		// because there is nothing to show.
		Click(640, 400);
		Assert.Equal(1, ends);
		Assert.False(fastRevMob.ShowMoreGames());
	}
}
