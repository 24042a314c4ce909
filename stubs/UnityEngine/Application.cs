// Stand-in for the Unity engine (UnityEngine): Application (platform, language, level loading, URLs, quit) and its enums.
namespace UnityEngine
{
	/// <summary>
	/// The running player. Platform and language are set by the host; the program is a player, never the editor.
	/// </summary>
	public static class Application
	{
		/// <summary>
		/// The platform the player runs on (host-settable; Android by default).
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		/// <summary>
		/// False: this is a player build.
		/// </summary>
		public static bool isEditor
		{
			get { return false; }
		}

		/// <summary>
		/// The device's language (host-settable; English by default).
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		/// <summary>
		/// Build index of the last level loaded (-1 before any).
		/// </summary>
		public static int loadedLevel { get; internal set; } = -1;

		/// <summary>
		/// Loads the registered scene of that name: objects not kept by DontDestroyOnLoad are destroyed, the scene is
		/// built, OnLevelWasLoaded(index) is sent. Called during a frame, it happens at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			int index = PlayerLoop.SceneIndex(name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			PlayerLoop.LoadLevel(index);
		}

		/// <summary>
		/// Loads the scene with that build index (registration order); see LoadLevel(string).
		/// </summary>
		public static void LoadLevel(int index)
		{
			PlayerLoop.LoadLevel(index);
		}

		/// <summary>
		/// Logs the URL the player was asked to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		/// <summary>
		/// Logs that the player was asked to quit (the program goes on, as code after Quit does on a device).
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		/// <summary>
		/// Back to the start values.
		/// </summary>
		internal static void ResetState()
		{
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.English;
			loadedLevel = -1;
		}
	}

	/// <summary>
	/// Platforms a player can run on (Unity's values).
	/// </summary>
	public enum RuntimePlatform
	{
		/// <summary>The editor on Mac OS X.</summary>
		OSXEditor = 0,
		/// <summary>The editor on Windows.</summary>
		WindowsEditor = 7,
		/// <summary>iPhone/iPad.</summary>
		IPhonePlayer = 8,
		/// <summary>Android.</summary>
		Android = 11
	}

	/// <summary>
	/// The device's language (Unity's list and values).
	/// </summary>
	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hugarian = 18, // Unity's spelling
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		Unknown = 40
	}

	/// <summary>
	/// Screen orientations (Unity's values).
	/// </summary>
	public enum ScreenOrientation
	{
		/// <summary>Not known.</summary>
		Unknown = 0,
		/// <summary>Upright portrait.</summary>
		Portrait = 1,
		/// <summary>Portrait, upside down.</summary>
		PortraitUpsideDown = 2,
		/// <summary>Landscape, home button on the right.</summary>
		LandscapeLeft = 3,
		/// <summary>Landscape, home button on the left.</summary>
		LandscapeRight = 4
	}
}
