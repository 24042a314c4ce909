/*
 * Runs the editor build of PluginManager, with no scene around it, and checks what it does when
 * the platform is a desktop editor. It reads the editor settings and builds its house-ad
 * providers. It sends ads, more-games and banners through them, draws popups and prompts with
 * OnGUI, and answers purchases, restores, ranks and the update popup in place. Taps and typed text
 * go through the host's input so that the OnGUI controls receive them.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 6: the editor's plugin manager (settings from Assets/Editor/PluginManager/Editor/editorConfig.xml,
/// house ads from ValvitixAdsProvider, OnGUI popups and prompts), driven through PluginManager with the
/// platform set to the editor by each test.
/// </summary>
public class EditorPluginManagerTests : TestWorld
{
	/// <summary>
	/// The PluginManager object in the editor, reading the shipped settings and remote configuration,
	/// or a remote configuration of these plist entries.
	/// </summary>
	private static void Start(string remoteEntries)
	{
		// Setting the platform to the editor makes PluginManager choose its editor branch.
		ResetWorld(RuntimePlatform.OSXEditor);
		// Creating the object is enough for the manager to start. A fifth of a second of loop time
		// lets it read its settings and create its providers.
		new GameObject("PluginManager", typeof(PluginManager));
		PlayerLoop.Run(0.2f);
		if (remoteEntries != null)
		{
			Remote(remoteEntries);
		}
	}

	/// <summary>
	/// The click focuses the text field under the point, the host types into it, and one frame lets
	/// OnGUI take the text before anything is clicked next.
	/// </summary>
	private static void Type(float x, float y, string text)
	{
		Click(x, y);
		GUI.HostType(text);
		PlayerLoop.Frame();
	}

	[Fact]
	public void InitializeReadsTheSettingsCreatesTheProvidersAndGetsReady()
	{
		Start(null);
		Assert.True(PluginManager.IsPluginManagerReady);
		Assert.Equal("FALSE", PluginManager.GetRemoteParameter("UPDATE_POPUP_ON"));
		// Nine house-ad providers are expected, plus the FRM provider checked next.
		Assert.Equal(9, UnityEngine.Object.FindObjectsOfType(typeof(ValvitixAdsProvider)).Length);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(IOSFastRevmobProvider)));
		Assert.Contains("Valvitix AL provider initialized", log.ToString());
	}

	[Fact]
	public void AdsMoreGamesAndBannersGoThroughTheNamedHouseAds_ABannerNotShownGoesToTheNext()
	{
		// Raw plist entries are given here instead of Entry pairs. CB comes first in
		// BANNER_SEQUENCE and serves no banners.
		Start("<key>AD_SEQUENCE</key><string>CB</string><key>MORE_GAMES_SEQUENCE</key><string>PH</string><key>BANNER_SEQUENCE</key><string>CB;AM</string>");
		// CB reports that its banner was not shown, so the banner passes on to AM, the next name.
		PluginManager.ShowBanner();
		PlayerLoop.Run(1f);
		Assert.Contains("Valvitix CB serves no banners, banner not shown", log.ToString());
		Assert.Contains("Valvitix AM banner shown at bottom_center", log.ToString());

		// Showing an ad hides the banner first.
		PluginManager.ShowAdIfPossible();
		Assert.Contains("Valvitix AM banner hidden", log.ToString());
		Assert.Contains("Valvitix CB test ad shown", log.ToString());
		// A more-games request made while the ad is still up is dropped, not queued, which is why
		// it is asked again after the ad has closed.
		PluginManager.ShowMoreGames();
		Assert.Equal(0, Count("Valvitix PH more games shown"));
		PlayerLoop.Run(2.5f);
		Assert.Contains("Valvitix CB test ad closed", log.ToString());

		PluginManager.ShowMoreGames();
		PlayerLoop.Run(2.5f);
		Assert.Contains("Valvitix PH more games closed", log.ToString());
		// The counts are taken just before hiding. HideBanner must add exactly one "banner hidden"
		// line and no new "banner shown" line.
		int hidden = Count("banner hidden");
		int shown = Count("banner shown");
		PluginManager.HideBanner();
		PlayerLoop.Run(1f);
		Assert.Equal(hidden + 1, Count("banner hidden"));
		Assert.Equal(shown, Count("banner shown"));
	}

	[Fact]
	public void PopupButtonClickClosesThePopupAndTellsTheLabel()
	{
		Start(null);
		string clicked = null;
		PluginManager.PopupButtonClickEvent += button => clicked = button;
		PluginManager.ShowPopup("Title", "Message", new string[] { "Yes", "No" });
		// An ad requested while the popup is open only logs that the popup is displayed.
		PluginManager.ShowAdIfPossible();
		Assert.Contains("Now etcetera is displayed", log.ToString());

		// The second button, "No", sits at 700,396. The popup closes on that click, so the later
		// click at 500,396, where "Yes" was, changes nothing.
		Click(700, 396);
		Assert.Equal("No", clicked);
		Click(500, 396);
		Assert.Equal("No", clicked);
	}

	[Fact]
	public void PromptsGiveWhatWasTypedOnOkAndCancelOnCancel()
	{
		Start(null);
		string answer = null;
		PluginManager.PromptWithOneFieldFinishedEvent += text => answer = text;
		PluginManager.PromptWithTwoFieldFinishedEvent += (text1, text2) => answer = text1 + "&" + text2;
		PluginManager.PromptCancelledEvent += () => answer = "cancelled";

		PluginManager.ShowPrompt("Title", "Message", "name", true);
		// The one-field prompt's field is at 500,396 and its OK button at 500,468. Cancel is at
		// 800,468.
		Type(500, 396, "Ann");
		Click(500, 468);
		Assert.Equal("Ann", answer);

		PluginManager.ShowPrompt("Title", "Message", "first", "second", true);
		// Only the second field is typed into, so the first keeps its default "first".
		Type(800, 396, "B");
		Click(500, 468);
		Assert.Equal("first&B", answer);

		PluginManager.ShowPrompt("Title", "Message", "name", true);
		Click(800, 468);
		Assert.Equal("cancelled", answer);
	}

	[Fact]
	public void PurchasesRestoreRankAndUpdatePopupAnswerAsTheEditorDoes()
	{
		Start(null);
		string bought = null, rank = null;
		bool restored = false, updateDone = false;
		PluginManager.PurchaseInappSucesfullEvent += key => bought = key;
		PluginManager.RestoreInappsSuccessfullEvent += () => restored = true;
		PluginManager.GetWorldRankSucesfullEvent += r => rank = r;
		PluginManager.UpdatePopupFinnishedEvent += () => updateDone = true;

		// The editor answers at once: each event has fired when its call returns, a purchase is
		// recorded right away, and the rank comes back as "100".
		Assert.False(PluginManager.IsInappBought("inapp_FunMode"));
		PluginManager.BuyInapp("inapp_FunMode");
		Assert.Equal("inapp_FunMode", bought);
		Assert.True(PluginManager.IsInappBought("inapp_FunMode"));
		PluginManager.RestoreInapps();
		PluginManager.GetWorldRank("leaderboardID_Normal");
		PluginManager.ShowUpdatePopup();
		Assert.True(restored);
		Assert.Equal("100", rank);
		Assert.True(updateDone);
	}
}
