using UnityEngine;

/// <summary>
/// The "Menu" level: the GUI camera, DragObserver, MenuManager, the plugin manager, the shop and audio managers,
/// and the menus the buttons name. MainMenu (shown first) holds the mode buttons (LoadLevel to the "Game" level),
/// a Play button opening PlayMenu, and the GameCenterButton, PluginsMoreGames, RestoreInApps and Settings
/// buttons; Settings is a popup with the Sound and Music switches; PlayMenu goes back to MainMenu; Loading is
/// shown when a mode's level starts loading. At 1280x720 a world unit is 72 pixels and the camera's centre is
/// pixel (640, 360).
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// The level the mode buttons load.
	/// </summary>
	public const string GameLevel = "Game";

	private static readonly Vector2 ModeSize = new Vector2(2.2f, 1.2f);
	private static readonly Vector2 IconSize = new Vector2(1.2f, 1.2f);

	public static void Build()
	{
		Camera guiCamera = SceneKit.GuiCamera(Vector3.zero);
		SceneKit.Managers(guiCamera);
		new GameObject("PluginManager").AddComponent<PluginManager>();
		new GameObject("PluginManagerInappsInitialization").AddComponent<PluginManagerInappsInitialization>();
		new GameObject("ShopManager").AddComponent<ShopManager>();
		GameObject audio = new GameObject("AudioManager");
		audio.active = false;
		GameScene.AddAudio(audio);
		audio.active = true;
		ShopSceneParts.Add();
		float width = 10f * Screen.width / Screen.height;

		BuildMainMenu(guiCamera, width);
		BuildPlayMenu(guiCamera, width);
		BuildSettings(guiCamera);
		GameObject loading = SceneKit.MenuRoot("Loading", guiCamera, 10f);
		SceneKit.Sprite("LoadingBackground", loading.transform, Vector3.zero, new Vector2(width, 10f));
		SceneKit.Caption(loading.transform, "LOADING");
		SceneKit.Menu(loading, new Vector2(width, 10f), Menu.OffscreenPlacement.Bottom, false, 10f);
	}

	private static void BuildMainMenu(Camera guiCamera, float width)
	{
		GameObject main = SceneKit.MenuRoot("MainMenu", guiCamera, 10f);
		// Drawn for a 3:4 portrait screen; ScaleElement widens it to the screen's shape.
		GameObject background = SceneKit.Sprite("MainMenuBackground", main.transform, Vector3.zero, new Vector2(7.5f, 10f));
		background.AddComponent<ScaleElement>();

		GameObject modes = SceneKit.Node("Modes", main.transform, new Vector3(0f, 0f, SceneKit.ButtonZ));
		foreach (string mode in new string[] { "Normal", "Fun", "Kids", "Baby", "Delux" })
		{
			DelayButton button = SceneKit.Button<DelayButton>(mode, modes.transform, new Vector2(0f, 0f), ModeSize);
			LoadLevel load = button.gameObject.AddComponent<LoadLevel>();
			load.levelName = GameLevel;
			load.modeName = mode;
			load.savePref = true;
			exSpriteFont caption = SceneKit.Caption(button.transform, mode.ToUpper());
			if (mode == "Delux")
			{
				caption.gameObject.AddComponent<ChangeTextForDeluxe>();
			}
		}
		CorneredElements modesRow = modes.AddComponent<CorneredElements>();
		modesRow.elementsGroup = new GameObject[0];
		modesRow.distanceBetweenElements = 0.3f;
		modesRow.corner = CorneredElement.Corner.BottomLeft;
		modesRow.margin = new Vector2(0.1f, 0.03f);

		GameObject icons = SceneKit.Node("Icons", main.transform, new Vector3(0f, 0f, SceneKit.ButtonZ));
		foreach (string name in new string[] { "GameCenterButton", "PluginsMoreGames", "RestoreInApps" })
		{
			DelayButton button = SceneKit.Button<DelayButton>(name, icons.transform, new Vector2(0f, 0f), IconSize);
			button.gameObject.AddComponent<OpenMenu>().menuName = name;
		}
		DelayButton settings = SceneKit.Button<DelayButton>("SettingsButton", icons.transform, new Vector2(0f, 0f), IconSize);
		settings.gameObject.AddComponent<OpenPopup>().menuName = "Settings";
		CorneredElements iconsRow = icons.AddComponent<CorneredElements>();
		iconsRow.elementsGroup = new GameObject[0];
		iconsRow.distanceBetweenElements = 0.2f;
		iconsRow.corner = CorneredElement.Corner.TopRight;
		iconsRow.margin = new Vector2(0.1f, 0.02f);

		DelayButton play = SceneKit.Button<DelayButton>("PlayButton", main.transform, new Vector2(0f, 0f), ModeSize);
		play.gameObject.AddComponent<OpenMenu>().menuName = "PlayMenu";
		SceneKit.Caption(play.transform, "PLAY");
		CorneredElement playCorner = play.gameObject.AddComponent<CorneredElement>();
		playCorner.corner = CorneredElement.Corner.TopLeft;
		playCorner.margin = new Vector2(0.1f, 0.02f);

		SceneKit.Menu(main, new Vector2(width, 10f), Menu.OffscreenPlacement.Left, true, 10f);
	}

	private static void BuildPlayMenu(Camera guiCamera, float width)
	{
		GameObject play = SceneKit.MenuRoot("PlayMenu", guiCamera, 10f);
		SceneKit.Sprite("PlayMenuBackground", play.transform, Vector3.zero, new Vector2(width, 10f));
		DelayButton back = SceneKit.Button<DelayButton>("BackButton", play.transform, new Vector2(0f, 0f), ModeSize);
		back.gameObject.AddComponent<OpenMenu>().menuName = "MainMenu";
		SceneKit.Caption(back.transform, "BACK");
		CorneredElement backCorner = back.gameObject.AddComponent<CorneredElement>();
		backCorner.corner = CorneredElement.Corner.BottomLeft;
		backCorner.margin = new Vector2(0.1f, 0.02f);
		SceneKit.Menu(play, new Vector2(width, 10f), Menu.OffscreenPlacement.Right, false, 10f);
	}

	/// <summary>
	/// The settings popup, in front of the menus (z 5); SetSizeOnDevice narrows its content on long screens.
	/// </summary>
	private static void BuildSettings(Camera guiCamera)
	{
		GameObject popup = SceneKit.MenuRoot("Settings", guiCamera, 5f);
		GameObject content = SceneKit.Node("SettingsContent", popup.transform, Vector3.zero);
		SceneKit.Sprite("SettingsPanel", content.transform, Vector3.zero, new Vector2(8f, 6f));
		SwitchButton sound = SceneKit.Button<SwitchButton>("Sound", content.transform, new Vector2(-2f, 0.5f), new Vector2(1.5f, 1.5f));
		sound.prefName = PrefNamesInt.Sound;
		sound.defaultState = true;
		sound.gameObject.AddComponent<ChangeSound>();
		SwitchButton music = SceneKit.Button<SwitchButton>("Music", content.transform, new Vector2(2f, 0.5f), new Vector2(1.5f, 1.5f));
		music.prefName = PrefNamesInt.Music;
		music.defaultState = true;
		music.gameObject.AddComponent<ChangeMusic>();
		DelayButton close = SceneKit.Button<DelayButton>("CloseSettings", content.transform, new Vector2(0f, -2f), new Vector2(1.5f, 1f));
		close.gameObject.AddComponent<ClosePopup>().menuName = "Settings";
		content.AddComponent<SetSizeOnDevice>();
		SceneKit.Menu(popup, new Vector2(8f, 6f), Menu.OffscreenPlacement.Top, false, 5f);
	}
}
