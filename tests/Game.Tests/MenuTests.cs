/*
 * Drives the Menu and Game scenes through host commands and checks what the player would see: menu
 * positions, sprite frames, time scale, audio state, saved prefs and the loaded level. Each test
 * starts from Start, which resets the world, registers both scenes and runs half a second. Taps
 * and holds go through Host.Execute, and PlayerLoop.Run advances time between them. Screen
 * coordinates convert at 72 pixels to a unit, so a 1280x720 screen spans 17.78 by 10 units and x =
 * 1000 marks a menu that is showing in its own space.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Buttons and menus (issue 8) through the Menu and Game scenes: taps go in as the host gives them (pixels from
/// the top-left of the screen, 72 to a unit at 1280x720) and DragObserver hands them to the buttons.
/// </summary>
public class MenuTests : TestWorld
{
	private static void Start(string level, int width = 1280, int height = 720, string prefsFile = null)
	{
		// Resetting first keeps prefs, screen size and singletons from leaking between tests; the
		// prefs path must be set before the scene loads so saved values are read at start.
		ResetWorld(RuntimePlatform.Android);
		PlayerPrefs.filePath = prefsFile;
		Screen.width = width;
		Screen.height = height;
		// The registration order matters: Game is level 0 and Menu is level 1, which is what the
		// Application.loadedLevel assertions compare against.
		PlayerLoop.RegisterScene("Game", GameScene.Build);
		PlayerLoop.RegisterScene("Menu", MenuScene.Build);
		Application.LoadLevel(level);
		PlayerLoop.Run(0.5f);
	}

	private static void Tap(float x, float y)
	{
		Host.Execute("tap " + x + " " + y);
	}

	private static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	private static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	private static int Frame(string name)
	{
		return Get<exSpriteAnimation>(name).frameIndex;
	}

	[Fact]
	public void DelayButtonShowsPressedFrameThenRunsItsCommand()
	{
		Start("Menu");
		// (1201, 69) becomes about (7.79, 4.04) in units, the top-right corner where the settings
		// button sits.
		Tap(1201, 69);
		Assert.Equal(1, Frame("SettingsButton"));
		// y = 8 is above the top edge at 5, so the popup has not moved yet while the pressed frame
		// shows.
		Assert.Equal(8f, At("Settings").y, 2);
		PlayerLoop.Run(0.2f);
		Assert.Equal(0, Frame("SettingsButton"));
		// 0.8 s after the tap, the delay has run and the popup has finished sliding into place at
		// z = 5.
		PlayerLoop.Run(0.6f);
		Assert.Equal(new Vector3(0f, 0f, 5f), At("Settings"));
	}

	[Fact]
	public void DelayRunsInRealTimeWhileTimeIsStopped()
	{
		Start("Menu");
		bool ran = false;
		Get<DelayButton>("GameCenterButton").PostDelay += () => ran = true;
		// With time scale 0, only a real-time delay can fire between 0.1 s and 0.25 s.
		Time.timeScale = 0f;
		Tap(898, 69);
		PlayerLoop.Run(0.1f);
		Assert.False(ran);
		PlayerLoop.Run(0.15f);
		Assert.True(ran);
		Assert.Equal(0, Frame("GameCenterButton"));
	}

	[Fact]
	public void HoldButtonIsPressedWhileTheFingerIsDown()
	{
		Start("Game");
		PlayerLoop.Run(4f);
		Renderer pressed = Get<Renderer>("LeftButtonPressed");
		Host.Execute("down 136 612");
		Assert.True(pressed.enabled);
		Assert.True(Get<GameLockedHoldButton>("LeftButton").IsPressed);
		// The finger leaving the button does not release it; only the up event does.
		Host.Execute("move 300 500");
		Assert.True(pressed.enabled);
		Host.Execute("up 300 500");
		Assert.False(pressed.enabled);
	}

	[Fact]
	public void SwitchesSetVolumesAndAreRestoredAtTheNextStart()
	{
		// The temp prefs file outlives the first Start, so the second Start reads what the
		// switches saved.
		string prefs = Path.GetTempFileName();
		try
		{
			Start("Menu", prefsFile: prefs);
			Assert.Equal(1f, AudioManager.Instance.SoundVolume);
			Tap(1201, 69);
			PlayerLoop.Run(1f);
			// The first tap turns sound off and the second turns music off, so both volumes end at
			// 0.
			Tap(532, 324);
			Tap(748, 324);
			Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
			Assert.Equal(0, Frame("Sound"));
			Assert.Equal(0f, AudioManager.Instance.SoundVolume);
			Assert.Equal(0f, AudioManager.Instance.MusicVolume);

			Start("Menu", prefsFile: prefs);
			Assert.Equal(0, Frame("Sound"));
			Assert.Equal(0f, AudioManager.Instance.SoundVolume);
			Assert.Equal(0f, AudioManager.Instance.MusicVolume);
			Tap(1201, 69);
			PlayerLoop.Run(1f);
			Tap(532, 324);
			Assert.Equal(1, Frame("Sound"));
			Assert.Equal(1f, AudioManager.Instance.SoundVolume);
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Fact]
	public void OpenMenuSlidesWithTouchesOffAndLeavesTheOldMenuOffItsEdge()
	{
		Start("Menu");
		// The top-left play button starts the menu slide, and touches stay off until the slide
		// ends.
		Tap(122, 69);
		PlayerLoop.Run(0.3f);
		Assert.False(DragObserver.Instance.enabled);
		// This tap lands while touches are off, so the settings popup never opens and stays at y =
		// 8.
		Tap(1201, 69);
		PlayerLoop.Run(0.5f);
		Assert.True(DragObserver.Instance.enabled);
		Assert.Equal(new Vector3(0f, 0f, 10f), At("PlayMenu"));
		// 160/9 is one screen width at 1280x720, so the old menu waits exactly one screen to the
		// left.
		Assert.Equal(-160f / 9f, At("MainMenu").x, 2);
		Assert.Equal(8f, At("Settings").y, 2);

		// Bottom-left back button; the two menus swap, and the play menu now waits one screen to
		// the right.
		Tap(122, 651);
		PlayerLoop.Run(0.8f);
		Assert.Equal(new Vector3(0f, 0f, 10f), At("MainMenu"));
		Assert.Equal(160f / 9f, At("PlayMenu").x, 2);
	}

	[Fact]
	public void PopupOpensOverTheMenuAndCloses()
	{
		Start("Menu");
		Tap(1201, 69);
		PlayerLoop.Run(1f);
		Assert.Equal(new Vector3(0f, 0f, 5f), At("Settings"));
		Assert.Equal(new Vector3(0f, 0f, 10f), At("MainMenu"));
		// (640, 504) is about (0, -2) in units, the popup's close button; the menu behind it does
		// not move.
		Tap(640, 504);
		PlayerLoop.Run(1f);
		Assert.Equal(new Vector3(0f, 8f, 5f), At("Settings"));
		Assert.Equal(new Vector3(0f, 0f, 10f), At("MainMenu"));
	}

	[Fact]
	public void NormalModeShowsLoadingAndLoadsTheGameALockedModeDoesNot()
	{
		Start("Menu");
		// Fun sits right of Normal, so this tap hits the locked mode: the Menu level (1) stays
		// loaded and the loading screen stays below at y = -10.
		Tap(295, 638);
		PlayerLoop.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(-10f, At("Loading").y, 2);
		Vector3 loading = Vector3.zero;
		// The handler records where the loading screen sits at the moment loading starts, which is
		// already in view.
		Get<LoadLevel>("Normal").LevelLoading += () => loading = At("Loading");
		Tap(115, 638);
		PlayerLoop.Run(0.3f);
		Assert.Equal(new Vector3(0f, 0f, 10f), loading);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("ModePlayed"));
		Assert.Equal("Normal", PlayerPrefs.GetString("LevelType"));
	}

	[Fact]
	public void PauseStopsTimeAndAudioAndBackInGameReportsBabyAndLoadsTheMenu()
	{
		Start("Menu");
		Application.LoadLevel("Game");
		// Set after the load starts so the game sees mode 3, which the back button reports to the
		// leaderboard checked below.
		PlayerPrefs.SetInt("ModePlayed", 3);
		PlayerLoop.Run(4f);
		// The menu's AudioManager, kept across the load, has the game's sounds.
		Assert.Contains("Sound Shot", Logged(() => Tap(964, 612)));
		// The same button toggles pause: the first tap stops time and audio and shows the pause
		// menu, and the second undoes all three.
		Tap(1180, 50);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(new Vector3(1000f, 0f, 5f), At("PauseMenu"));
		Tap(1180, 50);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(7.5f, At("PauseMenu").y, 2);

		Tap(1180, 50);
		// The back button runs on a 0.3 s delay while time is stopped, and leaving the game must
		// set time scale back to 1.
		string log = Logged(() => { Tap(640, 432); PlayerLoop.Run(0.3f); });
		Assert.Contains("submitScore(local-leaderboard-baby", log);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RestartPauseButtonAndPlayAgainOpenPlayMenuWithTimeStopped()
	{
		Start("Game");
		PlayerLoop.Run(4f);
		Tap(1180, 50);
		// Restart from the pause menu hides the pause menu and shows the play menu, keeping time
		// stopped.
		Tap(446, 432);
		PlayerLoop.Run(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new Vector3(1000f, 0f, 5f), At("PlayMenu"));
		Assert.Equal(7.5f, At("PauseMenu").y, 2);
		Tap(370, 360);
		PlayerLoop.Run(4f);
		Assert.Equal(1f, Time.timeScale);
		// Starting play slides the play menu one screen width (160/9) to the right of its shown
		// spot.
		Assert.Equal(1000f + 160f / 9f, At("PlayMenu").x, 2);

		LevelManager.Instance.DecreaseLife(3);
		// Play again on the game-over menu.
		Tap(532, 540);
		PlayerLoop.Run(6f);
		Assert.Equal(0f, Time.timeScale);
		// Still this level's menu: the game-over countdown waits in game time, so it does not reload the level.
		Assert.Equal(new Vector3(1000f, 0f, 5f), At("PlayMenu"));
	}

	[Fact]
	public void GameOverShowsItsButtonsAndBackButtonInGameOVERLoadsTheMenu()
	{
		Start("Game");
		PlayerLoop.Run(4f);
		Assert.Equal(-8.25f, At("GameOverMenu").y, 2);
		// Losing all three lives brings the game-over menu into view at once.
		LevelManager.Instance.DecreaseLife(3);
		Assert.Equal(new Vector3(1000f, 0f, 5f), At("GameOverMenu"));
		Tap(748, 540);
		PlayerLoop.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// 1280x720 is long (SetSizeOnDevice narrows the popup to 0.75); 1024x768 is taller (kept at 1).
	/// </summary>
	[Theory]
	[InlineData(1280, 720, 0.75f)]
	[InlineData(1024, 768, 1f)]
	public void CorneredElementsSitInTheirCornersAndElementsScaleByTheScreen(int width, int height, float popupScale)
	{
		Start("Menu", width, height);
		// Screens are 10 units tall, so half the width is 5·width/height: 8.89 at 1280x720 and
		// 6.67 at 1024x768.
		float halfWidth = 5f * width / height;
		Bounds play = Get<Renderer>("PlayButton").bounds;
		Assert.Equal(-halfWidth + 0.5f, play.min.x, 2);
		// The top margin scales with the half-width: 5 − 0.04·8.89 ≈ 4.64 at 1280x720.
		Assert.Equal(5f - 0.02f * 2f * halfWidth, play.max.y, 2);
		Bounds fun = Get<Renderer>("Fun").bounds;
		Bounds settings = Get<Renderer>("SettingsButton").bounds;
		Assert.Equal(halfWidth - 0.5f, settings.max.x, 2);
		Assert.Equal(-5f + 0.03f * 2f * halfWidth, fun.min.y, 2);
		Assert.Equal(Get<Renderer>("Normal").bounds.max.x + 0.3f, fun.min.x, 2);
		// The background width is 7.5·aspect/0.75, which gives 160/9 ≈ 17.78 at 1280x720, the full
		// screen width.
		Assert.Equal(7.5f * (width / (float)height) / 0.75f, Get<Transform>("MainMenuBackground").localScale.x, 2);
		Assert.Equal(popupScale, Get<Transform>("SettingsContent").localScale.x);
	}

	/// <summary>
	/// A row whose own renderer sits at its pivot steps each element by the elements' own widths (1, gap 0.3); a bar
	/// given no elements and one template child ends with elementCount elements.
	/// </summary>
	[Fact]
	public void RowsMeasureOnlyTheirElementsAndBarsBuildElementCountElements()
	{
		ResetWorld(RuntimePlatform.Android);
		SceneKit.GuiCamera(Vector3.zero);
		GameObject row = SceneKit.Node("Row", null, Vector3.zero);
		row.AddComponent<MeshRenderer>();
		for (int i = 0; i < 3; i++)
		{
			SceneKit.Node("Element" + i, row.transform, Vector3.zero).AddComponent<MeshRenderer>();
		}
		CorneredElements layout = row.AddComponent<CorneredElements>();
		// An empty group makes the row lay out its own child renderers, skipping its own renderer
		// at the pivot.
		layout.elementsGroup = new GameObject[0];
		layout.distanceBetweenElements = 0.3f;

		GameObject barObject = SceneKit.Node("Bar", null, Vector3.zero);
		SceneKit.Node("Template", barObject.transform, Vector3.zero).AddComponent<MeshRenderer>();
		ElementsBar bar = barObject.AddComponent<ElementsBar>();
		bar.elementCount = 4;
		bar.bounds = new Bounds(Vector3.zero, new Vector3(4f, 1f, 0f));
		// One frame is enough for both layouts to run.
		PlayerLoop.Frame();

		// Each element is 1 wide and gapped by 0.3, so the steps are 0, 1.3 and 2.6.
		Assert.Equal(1.3f, GameObject.Find("Element1").transform.localPosition.x, 3);
		Assert.Equal(2.6f, GameObject.Find("Element2").transform.localPosition.x, 3);
		Assert.Equal(4, bar.elements.Length);
		// The one template child is counted among the four, so three copies were added.
		Assert.Equal(4, barObject.transform.childCount);
	}

	[Fact]
	public void HitPointsBarShowsTheLivesLeft()
	{
		Start("Game");
		PlayerLoop.Run(4f);
		ElementsBar bar = Get<ElementsBar>("HitPoints");
		Assert.Equal(3, Array.FindAll(bar.elements, r => r.enabled).Length);
		LevelManager.Instance.DecreaseLife(1);
		// The bar refreshes on the next frame, not at the moment a life is lost.
		PlayerLoop.Frame();
		Assert.Equal(2, Array.FindAll(bar.elements, r => r.enabled).Length);
	}
}
