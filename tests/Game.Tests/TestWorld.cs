using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Console output (the engine's log) from its making until it is disposed, when the console goes back to what it was.
/// </summary>
public sealed class ConsoleLog : StringWriter
{
	private readonly TextWriter original = Console.Out;

	public ConsoleLog()
	{
		Console.SetOut(this);
	}

	protected override void Dispose(bool disposing)
	{
		Console.SetOut(original);
		base.Dispose(disposing);
	}
}

/// <summary>
/// The base of the test classes: the engine stand-in's one global world, started again by each test with ResetWorld,
/// and the console captured in log while the test runs.
/// </summary>
public abstract class TestWorld : IDisposable
{
	/// <summary>
	/// What the test has logged so far.
	/// </summary>
	protected readonly StringWriter log = new ConsoleLog();

	public void Dispose()
	{
		log.Dispose();
	}

	/// <summary>
	/// The folder holding Assets/ and Game.slnx, found from this source file.
	/// </summary>
	protected static string RepoRoot([CallerFilePath] string path = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));
	}

	/// <summary>
	/// An empty scene on that platform: the loop reset, every SDK stand-in back to its start (networks up, no grants,
	/// signed out, no scores), PlayerPrefs empty in memory, and assets read from the repository.
	/// </summary>
	protected static void ResetWorld(RuntimePlatform platform)
	{
		PlayerLoop.Reset();
		SdkNetwork.Restore();
		SdkManagers.DropListenersForTest();
		foreach (FieldInfo field in typeof(PluginManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
		{
			// The game's listeners of the last test's world go with it.
			if (typeof(Delegate).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(null, null);
			}
		}
		GoogleIAB.ResetGrantsForTest();
		PlayGameServices.ResetForTest();
		GameCenter.ResetForTest();
		PropellerSDK.ResetForTest();
		Application.platform = platform;
		PlayerPrefs.filePath = null;
		PlayerPrefs.DeleteAll();
		Resources.projectRoot = RepoRoot();
	}

	/// <summary>
	/// The plugin manager reads a remote configuration of these plist entries instead of the shipped one.
	/// </summary>
	protected static void Remote(string entries)
	{
		string file = Path.Combine(Path.GetTempPath(), "game-tests-remote.xml");
		File.WriteAllText(file, "<plist version=\"1.0\"><dict>" + entries + "</dict></plist>");
		PluginManager.RefreshConfig(file);
		PlayerLoop.Run(0.2f);
	}

	/// <summary>
	/// A plist entry of a string value.
	/// </summary>
	protected static string Entry(string key, string value)
	{
		return "<key>" + key + "</key><string>" + value + "</string>";
	}

	/// <summary>
	/// A click of the host's pointer at (x, y) on the GUI, and the frame that sees it.
	/// </summary>
	protected static void Click(float x, float y)
	{
		GUI.HostClick(x, y);
		PlayerLoop.Frame();
	}

	/// <summary>
	/// A native callback: the message sent to the object of that name, then a tenth of a second of the loop.
	/// </summary>
	protected static void Send(string target, string method, string argument)
	{
		GameObject.Find(target).SendMessage(method, argument);
		PlayerLoop.Run(0.1f);
	}

	/// <summary>
	/// Runs the action and returns what it logged.
	/// </summary>
	protected static string Logged(Action action)
	{
		using (ConsoleLog log = new ConsoleLog())
		{
			action();
			return log.ToString();
		}
	}

	/// <summary>
	/// How many times the test has logged that text.
	/// </summary>
	protected int Count(string text)
	{
		return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
	}
}
