using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The example's host, reusable by tests: registers the scenes, starts one, and runs command lines against the
/// engine stand-in's loop. Scenes are the classes of this assembly whose name ends in "Scene" with a static
/// Build(); the scene name is the class name without "Scene"; build indices follow the names' ordinal order.
/// Every command that gives input (tap, down, move, up, tilt, type, pause, resume, send) is followed by
/// FramesPerStep frames, so its effect is seen before the next command.
/// </summary>
public static class Host
{
	/// <summary>
	/// Name of the PlayerPrefs file, in the current directory.
	/// </summary>
	public const string PlayerPrefsFileName = ".playerprefs";

	/// <summary>
	/// Seconds the loop runs after the scene is loaded, before the first command.
	/// </summary>
	public const float StartSeconds = 0.5f;

	/// <summary>
	/// Frames run after each input command.
	/// </summary>
	public const int FramesPerStep = 3;

	private static Vector2 lastTouch;

	/// <summary>
	/// The callbacks that record a purchase's success; only billing may answer "paid", so send refuses them.
	/// </summary>
	private static readonly HashSet<string> PurchaseSuccessHandlers = new HashSet<string>
	{
		"OnPurchaseSucesfull", "PurchaseSuccessfull", "HandleStoreKitManagerpurchaseSuccessful"
	};

	/// <summary>
	/// The scene names, sorted (their build indices).
	/// </summary>
	public static List<string> SceneNames()
	{
		List<string> names = new List<string>(SceneBuilders().Keys);
		names.Sort(StringComparer.Ordinal);
		return names;
	}

	private static Dictionary<string, MethodInfo> SceneBuilders()
	{
		Dictionary<string, MethodInfo> builders = new Dictionary<string, MethodInfo>();
		foreach (Type type in typeof(Host).Assembly.GetTypes())
		{
			MethodInfo build = type.GetMethod("Build", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
			if (type.Name.EndsWith("Scene", StringComparison.Ordinal) && type.Name.Length > "Scene".Length && build != null)
			{
				builders[type.Name.Substring(0, type.Name.Length - "Scene".Length)] = build;
			}
		}
		return builders;
	}

	/// <summary>
	/// Resets the engine, sets the platform ("Android" or "IPhonePlayer"), keeps PlayerPrefs in PlayerPrefsFileName,
	/// registers every scene, loads the named one and runs StartSeconds. False (with a message) for an unknown
	/// scene or platform.
	/// </summary>
	public static bool Start(string scene, string platform)
	{
		// The program runs as a player: only the two device platforms, never the editor.
		RuntimePlatform runtimePlatform;
		if (platform != "Android" && platform != "IPhonePlayer" || !Enum.TryParse(platform, out runtimePlatform))
		{
			Console.WriteLine("Unknown platform '" + platform + "'. Use Android or IPhonePlayer.");
			return false;
		}
		PlayerLoop.Reset();
		Application.platform = runtimePlatform;
		PlayerPrefs.filePath = Path.Combine(Directory.GetCurrentDirectory(), PlayerPrefsFileName);
		Dictionary<string, MethodInfo> builders = SceneBuilders();
		List<string> names = SceneNames();
		foreach (string name in names)
		{
			PlayerLoop.RegisterScene(name, (Action)Delegate.CreateDelegate(typeof(Action), builders[name]));
		}
		if (!names.Contains(scene))
		{
			Console.WriteLine("Unknown scene '" + scene + "'. Known scenes: " + (names.Count > 0 ? string.Join(", ", names) : "none"));
			return false;
		}
		Application.LoadLevel(scene);
		PlayerLoop.Run(StartSeconds);
		return true;
	}

	/// <summary>
	/// Echoes the line as "> line" and runs it: wait SECONDS, tap X Y, down X Y, move X Y, up X Y, tilt X Y Z,
	/// type TEXT, pause, resume, send OBJECT METHOD [ARG], show. X and Y are pixels from the top-left corner.
	/// Empty lines are skipped.
	/// </summary>
	public static void Execute(string line)
	{
		string command = line.Trim();
		if (command.Length == 0)
		{
			return;
		}
		Console.WriteLine("> " + command);
		string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
				case "wait":
					PlayerLoop.Run(Number(words[1]));
					break;
				case "tap":
					Down(Number(words[1]), Number(words[2]));
					Up(Number(words[1]), Number(words[2]));
					break;
				case "down":
					Down(Number(words[1]), Number(words[2]));
					break;
				case "move":
					Move(Number(words[1]), Number(words[2]));
					break;
				case "up":
					Up(Number(words[1]), Number(words[2]));
					break;
				case "tilt":
					Input.HostAcceleration(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
					Frames();
					break;
				case "type":
					GUI.HostType(command.Substring("type".Length).Trim());
					Frames();
					break;
				case "pause":
					PlayerLoop.Pause(true);
					Frames();
					break;
				case "resume":
					PlayerLoop.Pause(false);
					Frames();
					break;
				case "send":
					Send(command);
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("Unknown command '" + words[0] + "'");
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("Bad command '" + command + "': " + e.Message);
		}
	}

	/// <summary>
	/// Runs FramesPerStep frames (the end of the input).
	/// </summary>
	public static void Finish()
	{
		Frames();
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static void Frames()
	{
		for (int i = 0; i < FramesPerStep; i++)
		{
			PlayerLoop.Frame();
		}
	}

	/// <summary>
	/// A screen point from top-left pixels to Unity's bottom-left ones.
	/// </summary>
	private static Vector2 ScreenPoint(float x, float y)
	{
		return new Vector2(x, Screen.height - y);
	}

	private static void Down(float x, float y)
	{
		Vector2 p = ScreenPoint(x, y);
		Input.HostMouse(p, true);
		Input.HostTouches(new Touch[] { new Touch { fingerId = 0, position = p, phase = TouchPhase.Began } });
		GUI.HostClick(x, y);
		lastTouch = p;
		Frames();
	}

	private static void Move(float x, float y)
	{
		Vector2 p = ScreenPoint(x, y);
		Input.HostMouse(p, Input.GetMouseButton(0));
		Input.HostTouches(new Touch[] { new Touch { fingerId = 0, position = p, deltaPosition = p - lastTouch, phase = TouchPhase.Moved } });
		lastTouch = p;
		Frames();
	}

	private static void Up(float x, float y)
	{
		Vector2 p = ScreenPoint(x, y);
		Input.HostMouse(p, false);
		Input.HostTouches(new Touch[] { new Touch { fingerId = 0, position = p, deltaPosition = p - lastTouch, phase = TouchPhase.Ended } });
		lastTouch = p;
		Frames();
	}

	/// <summary>
	/// send OBJECT METHOD [ARG]: a native callback, GameObject.Find(OBJECT).SendMessage(METHOD, ARG or ""). A
	/// purchase's success is refused: billing answers unpaid.
	/// </summary>
	private static void Send(string command)
	{
		string[] parts = command.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
		if (PurchaseSuccessHandlers.Contains(parts[2]))
		{
			Console.WriteLine("Refused: " + parts[2] + " records a purchase's success, which only billing can answer");
			return;
		}
		GameObject target = GameObject.Find(parts[1]);
		if (target == null)
		{
			Console.WriteLine("No active object named '" + parts[1] + "'");
			return;
		}
		target.SendMessage(parts[2], parts.Length > 3 ? parts[3] : "");
		Frames();
	}

	/// <summary>
	/// Prints each active object: name, world position, and the text its components show (string fields or
	/// properties named "text").
	/// </summary>
	private static void Show()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			string line = go.name + " " + go.transform.position;
			foreach (Component component in go.GetComponents<Component>())
			{
				string text = ShownText(component);
				if (!string.IsNullOrEmpty(text))
				{
					line += " text=\"" + text + "\"";
				}
			}
			Console.WriteLine(line);
		}
	}

	private static string ShownText(Component component)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = component.GetType(); t != null && t != typeof(Component); t = t.BaseType)
		{
			PropertyInfo property = t.GetProperty("text", flags);
			if (property != null && property.PropertyType == typeof(string) && property.GetIndexParameters().Length == 0 && property.GetGetMethod(true) != null)
			{
				return (string)property.GetValue(component);
			}
			FieldInfo field = t.GetField("text", flags);
			if (field != null && field.FieldType == typeof(string))
			{
				return (string)field.GetValue(component);
			}
		}
		return null;
	}
}
