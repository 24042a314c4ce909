/*
 * Runs the iOS PluginManager in the PluginManagerTest scene. Configuration comes from plist files,
 * optionally replaced by a remote plist written to a temporary project root before the scene is
 * built. Native callbacks are injected with the host's send command and network outages with
 * SdkNetwork, while ConsoleLog captures output for the checks. The tests cover provider disabling
 * by OS version, the fall-through of ad and banner sequences, RevMob and MdotM banner state, the
 * weighted ad sequence, game services, the store, dialogs, resume handling, the Propeller calls
 * and the test plist buttons. Handlers are added to static PluginManager events, so most tests
 * remove them before returning.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 5: the iOS plugin manager in the PluginManagerTest scene, over the native stand-in (plists in
/// Assets/Plugins/iOS, OS 8.1) and the SDK stand-ins; native callbacks are sent as the host's `send`.
/// </summary>
public class IOSTests : TestWorld
{
	/// <summary>
	/// Builds the iOS PluginManagerTest scene and lets the manager read its remote configuration: the
	/// shipped one, or remoteConfig's plist entries (the xmlUrl is relative to Resources.projectRoot).
	/// </summary>
	internal static void StartScene(string remoteConfig)
	{
		ResetWorld(RuntimePlatform.IPhonePlayer);
		if (remoteConfig != null)
		{
			// The remote plist is written under Assets/PluginManager in a temporary folder, and
			// Resources.projectRoot is pointed there. It must exist before the scene is built,
			// because the manager reads it during start.
			string directory = Path.Combine(Path.GetTempPath(), "ios-tests");
			Directory.CreateDirectory(Path.Combine(directory, "Assets", "PluginManager"));
			File.WriteAllText(Path.Combine(directory, "Assets", "PluginManager", "iosRemoteConfig.xml"), "<plist version=\"1.0\"><dict>" + remoteConfig + "</dict></plist>");
			Resources.projectRoot = directory;
		}
		PluginManagerTestScene.Build();
		PlayerLoop.Run(0.5f);
	}

	/// <summary>
	/// Gives the first object of type T found in the world.
	/// </summary>
	private static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	[Fact]
	public void Start_ReadsTheNativePlist_AndSwitchesOffTheRemotelyDisabledProviders()
	{
		StartScene(null);

		Assert.True(PluginManager.IsPluginManagerReady);
		Assert.Equal("local-leaderboard-normal", PluginManager.GetLocalParameter("leaderboardID_Normal"));
		Assert.Equal("https://itunes.apple.com/app/id100000001", PluginManager.GetAppLink());
		// The shipped remote configuration turns off MdotM and mNectar and leaves CB on.
		Assert.False(Find<IOSMdotMProvider>().IsProviderEnable);
		Assert.False(Find<IOSmNectarProvider>().IsProviderEnable);
		Assert.True(Find<IOSChartBoostProvider>().IsProviderEnable);
	}

	[Theory]
	[InlineData("8.1", false)]
	[InlineData("8.2", true)]
	[InlineData("9", true)]
	public void DisabledProviders_AreSwitchedOffOnlyFromTheirOsVersionOn(string osVersion, bool enabled)
	{
		// Providers in the disabled list are turned off only when the OS is at or above the given
		// version: at 8.1 they are off, at 8.2 and 9 they stay on.
		StartScene(Entry("DISABLED_AD_PROVIDERS", "CB;RM") + Entry("OS_VERSION_TO_DISABLE_PROVIDERS", osVersion));

		Assert.Equal(enabled, Find<IOSChartBoostProvider>().IsProviderEnable);
		Assert.Equal(enabled, Find<IOSRevmobProvider>().IsProviderEnable);
	}

	[Fact]
	public void Ads_AFailingProviderGivesWayToTheNext_AndLocationAdsShowAtTheirLocation()
	{
		StartScene(Entry("AD_SEQUENCE", "CB;IA;RM") + Entry("AD_SEQUENCE_MAIN_MENU", "CB@MainMenu"));
		using (ConsoleLog log = new ConsoleLog())
		{
			// CB fails and IA reports no fill through its callback, so the request falls through
			// to RM.
			SdkNetwork.Fail("Chartboost");
			PluginManager.ShowAdIfPossible();
			PlayerLoop.Run(0.5f);
			Host.Execute("send iAdProvider FailToLoadInterestitial nofill");
			PlayerLoop.Run(2f);
			Assert.Contains("[RevMob] ShowFullscreen()", log.ToString());

			SdkNetwork.Restore();
			// After the network is restored, the main-menu variant shows CB at its MainMenu
			// location.
			PluginManager.ShowAdWithVariant(AdVariant.main_menu);
			PlayerLoop.Run(2f);
			Assert.Contains("[Chartboost] showInterstitial(MainMenu)", log.ToString());
			// Only the text after the last MainMenu show is searched, so an earlier ad's end line
			// cannot satisfy the check.
			Assert.Contains("End of ad", log.ToString().Substring(log.ToString().LastIndexOf("showInterstitial(MainMenu)")));
		}
	}

	[Fact]
	public void MoPubInterstitial_GivesWayWhenItsNetworkFails_AndOtherwiseClosesByItself()
	{
		StartScene(Entry("AD_SEQUENCE", "MP;CB"));
		using (ConsoleLog log = new ConsoleLog())
		{
			SdkNetwork.Fail("MoPub");
			PluginManager.ShowAdIfPossible();
			PlayerLoop.Run(0.5f);
			Assert.Contains("[Chartboost] showInterstitial", log.ToString());
			PlayerLoop.Run(1f);

			SdkNetwork.Restore();
			// The log length is taken as the start of the second attempt, so only lines from that
			// attempt are checked.
			int start = log.ToString().Length;
			PluginManager.ShowAdIfPossible();
			PlayerLoop.Run(1.5f);
			string shown = log.ToString().Substring(start);
			Assert.Contains("[MoPub] requestInterstitialAd", shown);
			Assert.Contains("End of ad", shown);
		}
	}

	[Theory]
	[InlineData("", 9.5f, 11f)]
	[InlineData("MM", 0f, 0.5f)]
	public void FailedBanner_IsRetriedAfterTenSecondsOrAtOnceFromTheSaveSequence(string saveSequence, float notBefore, float by)
	{
		StartScene(Entry("BANNER_SEQUENCE", "AdMob;MP") + Entry("SAVE_BANNERS_SEQUENCE", saveSequence) + Entry("BANNER_SEQUENCE_TEST", "MM"));
		using (ConsoleLog log = new ConsoleLog())
		{
			PluginManager.ShowBanner(BannerPosition.bottom_center);
			// AdMob reports a failed banner. With no save sequence, MP is tried only after about
			// ten seconds, not before 9.5 and by 11; with MM saved, MM is used within half a
			// second.
			Host.Execute("send AdMobAdsProvider ShowBannerFail nofill");
			if (notBefore > 0f)
			{
				PlayerLoop.Run(notBefore);
				Assert.DoesNotContain("[MoPub] createBanner", log.ToString());
			}
			PlayerLoop.Run(by - notBefore);
			Assert.Contains(saveSequence == "" ? "[MoPub] createBanner" : "[MdotM] createBanner", log.ToString());

			PluginManager.HideBanner();
			// The TEST variant reads BANNER_SEQUENCE_TEST, so MM creates the banner at the top
			// centre.
			PluginManager.ShowBannerWithVariant("TEST", BannerPosition.up_center);
			Assert.Contains("[MdotM] createBanner(normal_iphone, top_center)", log.ToString());
		}
	}

	[Fact]
	public void RevMobBanner_StaysUpInASuggestedSize_AndHidingTakesItDownAfterAClickOrBeforeItShows()
	{
		StartScene(Entry("BANNER_SEQUENCE", "RM"));
		BannerParameters sized = new BannerParameters();
		sized.haveAdditionalParameters = true;
		sized.aditinalParameters.suggestedSize = new Vector2(640f, 100f);
		// A banner given a suggested size stays up; no Hide call is logged.
		PluginManager.ShowBanner(sized);
		PlayerLoop.Run(0.5f);
		Assert.Equal(0, Count("[RevMob] banner Hide()"));

		// After a click on the banner, HideBanner releases and destroys it.
		Host.Execute("send RevMobProvider UserClickedInTheAd Banner");
		PluginManager.HideBanner();
		Assert.Equal(1, Count("[RevMob] banner Release(): destroyed"));

		// Hiding straight after showing, before the banner is up, also releases it. The count
		// reaches 2.
		PluginManager.ShowBanner();
		PluginManager.HideBanner();
		PlayerLoop.Run(0.5f);
		Assert.Equal(2, Count("[RevMob] banner Release(): destroyed"));
	}

	[Fact]
	public void MdotMBanner_IsOffOnceHiddenOrClicked_AndSmallRevMobWithoutRevMobShowsNothing()
	{
		ResetWorld(RuntimePlatform.IPhonePlayer);
		// The MdotM provider is built alone. Both HideBanner and a click callback leave its banner
		// flag false.
		IOSMdotMProvider mdotm = new GameObject("MdotMProvider", typeof(IOSMdotMProvider)).GetComponent<IOSMdotMProvider>();
		mdotm.ShowBanner(BannerPosition.bottom_center);
		mdotm.HideBanner();
		Assert.False(mdotm.IsBannerShowed);
		mdotm.ShowBanner(BannerPosition.bottom_center);
		Host.Execute("send MdotMProvider ClickBanner");
		Assert.False(mdotm.IsBannerShowed);

		IOSSmallRevmobProvider small = new GameObject("SmallRevMobProvider", typeof(IOSSmallRevmobProvider)).GetComponent<IOSSmallRevmobProvider>();
		// With no RevMob provider in the world, the small RevMob provider has nothing to show, and
		// ShowAd returns false.
		small.Initialize(null, new string[] { "local-revmob-id" });
		Assert.False(small.ShowAd());
	}

	[Fact]
	public void InteligentAdSequence_GivesTheNextAdWithEveryWeightZero_AndTheEmptyAdWhenEmpty()
	{
		InteligentAdSequence sequence = new InteligentAdSequence();
		sequence.LoadAdSequence("CB;RM");
		sequence.UpdateAdWeight("CB", 0f);
		sequence.UpdateAdWeight("RM", 0f);
		Ad next = new Ad("");
		// With every weight at zero, GetNextAd runs on a background thread joined for two seconds,
		// so a call that never returns fails the test instead of blocking it. It must still give
		// the first name, CB.
		System.Threading.Thread thread = new System.Threading.Thread(() => next = sequence.GetNextAd());
		thread.IsBackground = true;
		thread.Start();
		Assert.True(thread.Join(2000));
		Assert.Equal("CB", next.Name);

		sequence.LoadAdSequence("");
		Assert.Equal("", sequence.GetNextAd().Name);
	}

	[Fact]
	public void GameCenter_ReportsScoresAndAchievements_AndFindsTheWorldRank()
	{
		StartScene(null);
		string rank = null;
		// The events are static, so the handler is removed once the ranks have been read.
		PluginManagerActionString onRank = value => rank = value;
		PluginManager.GetWorldRankSucesfullEvent += onRank;

		PluginManager.GetWorldRank("leaderboardID_Normal");
		PlayerLoop.Run(0.5f);
		// Before any score is reported, the rank reads "_". After a score of 120 is reported it
		// reads "1".
		Assert.Equal("_", rank);
		PluginManager.ReportScore(120, "leaderboardID_Normal");
		PluginManager.GetWorldRank("leaderboardID_Normal");
		PlayerLoop.Run(0.5f);
		Assert.Equal("1", rank);
		PluginManager.GetWorldRankSucesfullEvent -= onRank;

		Assert.Equal("Local Player", PluginManager.GetGameCenterPlayerName());
		PluginManager.ReportAchievement("achievementID_Test", 100f);
		Assert.True(PluginManager.IsAchievementReached("achievementID_Test"));
		// Resetting achievements clears the one just reported.
		PluginManager.ResetAchievements();
		Assert.False(PluginManager.IsAchievementReached("achievementID_Test"));
	}

	[Theory]
	[InlineData("leaderboardID_Unknown", false)]
	[InlineData("leaderboardID_Normal", true)]
	public void WorldRank_FailsForAnUnknownLeaderboardOrWhenGameCenterIsDown(string leaderboard, bool networkDown)
	{
		StartScene(null);
		bool failed = false;
		// An unknown leaderboard key and a game-service outage must both end in
		// GetWorldRankFailEvent.
		PluginManagerAction onFail = () => failed = true;
		PluginManager.GetWorldRankFailEvent += onFail;
		if (networkDown)
		{
			SdkNetwork.Fail("GameCenter");
		}

		PluginManager.GetWorldRank(leaderboard);
		PlayerLoop.Run(0.5f);
		PluginManager.GetWorldRankFailEvent -= onFail;

		Assert.True(failed);
	}

	[Fact]
	public void Purchase_StaysUnpaid_AndTheStoresAnswersArriveAsEvents()
	{
		StartScene(null);
		string failedKey = null;
		int restores = 0;
		PluginManagerActionString onFail = key => failedKey = key;
		// The restore fail handler subtracts 1 and the success handler adds 10, so a final 9 shows
		// that each fired exactly once.
		PluginManagerAction onRestoreFail = () => restores -= 1;
		PluginManagerAction onRestored = () => restores += 10;
		PluginManager.PurchaseInappFailEvent += onFail;
		PluginManager.RestoreInappsFailEvent += onRestoreFail;
		PluginManager.RestoreInappsSuccessfullEvent += onRestored;

		PluginManager.BuyInapp("TEST_INAPP");
		// The store reports the failure by product id. PurchaseInappFailEvent receives the game's
		// key, TEST_INAPP, and the key stays unbought.
		Host.Execute("send StoreKitProivider PurchaseFail com.example.game.testinapp");
		PluginManager.RestoreInapps();
		Host.Execute("send StoreKitProivider RestoreFail cancelled");
		Host.Execute("send StoreKitProivider RestoreSuccessfull");
		PluginManager.PurchaseInappFailEvent -= onFail;
		PluginManager.RestoreInappsFailEvent -= onRestoreFail;
		PluginManager.RestoreInappsSuccessfullEvent -= onRestored;

		Assert.Equal("TEST_INAPP", failedKey);
		Assert.Equal(9, restores);
		Assert.False(PluginManager.IsInappBought("TEST_INAPP"));
	}

	[Fact]
	public void Popups_Prompts_UpdatePopupAndMail_AreAnsweredByTheNativeDialogs()
	{
		StartScene(null);
		string answer = null;
		PluginManagerActionString onClick = button => answer = "popup " + button;
		AdActionDoubleString onTwoFields = (first, second) => answer = "prompt " + first + "+" + second;
		PluginManager.PopupButtonClickEvent += onClick;
		PluginManager.PromptWithTwoFieldFinishedEvent += onTwoFields;
		using (ConsoleLog log = new ConsoleLog())
		{
			PluginManager.ShowPopup("Title", "Message", new string[] { "Yo", "Not YO" });
			Host.Execute("send EtceteraManager alertButtonClicked Not YO");
			Assert.Equal("popup Not YO", answer);
			PluginManager.ShowPrompt("Title", "Message", "first", "second", true);
			// The two field texts arrive in a single string split at |||, giving "a" and "b".
			Host.Execute("send EtceteraManager twoFieldPromptFinishedWithText a|||b");
			Assert.Equal("prompt a+b", answer);

			IOSEtceteraProvider etcetera = Find<IOSEtceteraProvider>();
			etcetera.ShowUpdatePopup("1.1", "fixes");
			// "Update Now" opens the app link and leaves the answer from the prompt unchanged.
			Host.Execute("send EtceteraManager alertButtonClicked Update Now");
			Assert.Contains("Application.OpenURL: https://itunes.apple.com/app/id100000001", log.ToString());
			Assert.Equal("prompt a+b", answer);
			etcetera.ShowUpdatePopup("1.1", "fixes");
			// Splitting at the popup text gives two parts, meaning the text appears only once: the
			// second ShowUpdatePopup shows nothing.
			Assert.Equal(2, log.ToString().Split("What's new in 1.1").Length);

			Assert.True(PluginManager.ShowMailComposer("test@mail.example", "Subject", "Body", false));
			Assert.Contains("showMailComposer(to test@mail.example", log.ToString());
		}
		PluginManager.PopupButtonClickEvent -= onClick;
		PluginManager.PromptWithTwoFieldFinishedEvent -= onTwoFields;
	}

	[Fact]
	public void Resume_RaisesBackFromBackgroundOnlyAfterARealStayOutside()
	{
		StartScene(null);
		int backs = 0;
		PluginManagerAction onBack = () => backs++;
		PluginManager.BackFromBackgroundEvent += onBack;

		// Leaving the app to show leaderboards makes the next pause and resume not count. Only the
		// second pair raises BackFromBackgroundEvent.
		PluginManager.ShowLeaderboards(LeaderboardTimeScope.all);
		Host.Execute("pause");
		Host.Execute("resume");
		Assert.Equal(0, backs);
		Host.Execute("pause");
		Host.Execute("resume");
		PluginManager.BackFromBackgroundEvent -= onBack;

		Assert.Equal(1, backs);
	}

	[Fact]
	public void Propeller_LaunchesAndReportsTheMatch_AndItsAnswersReachThePluginManager()
	{
		StartScene(null);
		string events = "";
		PluginManagerAction onStart = () => events += "start;";
		PluginManagerAction onEnd = () => events += "end;";
		PluginManagerActionInt onCount = count => events += "count " + count + ";";
		PluginManager.PropellerStartMatchEvent += onStart;
		PluginManager.PropellerEndGUIEvent += onEnd;
		PluginManager.PropellerUpdateChallengeCountEvent += onCount;
		// One challenge is recorded, so the later count call reports 1.
		PropellerSDK.RecordChallengeForTest();

		// LaunchPropellerAferMatch is refused before LaunchPropeller has run. After the launch it
		// succeeds once and is refused again at once.
		Assert.False(PluginManager.LaunchPropellerAferMatch(10));
		Assert.True(PluginManager.LaunchPropeller());
		PlayerLoop.Run(1.5f);
		Assert.True(PluginManager.LaunchPropellerAferMatch(10));
		Assert.False(PluginManager.LaunchPropellerAferMatch(10));
		PlayerLoop.Run(1.5f);
		PluginManager.GetChallengeCounts();
		PlayerLoop.Run(1.5f);
		PluginManager.PropellerStartMatchEvent -= onStart;
		PluginManager.PropellerEndGUIEvent -= onEnd;
		PluginManager.PropellerUpdateChallengeCountEvent -= onCount;

		// The events arrive in order: the match start, the end of the GUI, then the challenge
		// count.
		Assert.Equal("start;end;count 1;", events);
	}

	[Fact]
	public void TestPlistButtons_PrintTheAppVersionAndEveryEntryOfTestplist()
	{
		StartScene(null);
		using (ConsoleLog log = new ConsoleLog())
		{
			// The two buttons at the top print the app version and then every entry of the test
			// plist, one line each.
			Host.Execute("tap 550 30");
			Host.Execute("tap 550 100");

			Assert.Contains("App Verssion: 1.0", log.ToString());
			Assert.Contains("testString   :   Hello from testplist", log.ToString());
			Assert.Contains("testNumber   :   42", log.ToString());
			Assert.Contains("testBool   :   true", log.ToString());
		}
	}
}
