using System;

/// <summary>
/// The example program: dotnet run --project example -- SCENE [--platform Android|IPhonePlayer].
/// Starts the scene through Host, then runs each line of stdin as a Host command until EOF.
/// </summary>
public static class Program
{
	/// <summary>
	/// Parses the arguments, starts the scene and feeds stdin to Host.Execute. Exit code 0, or 1 for an unknown
	/// scene or platform, 2 for bad arguments.
	/// </summary>
	public static int Main(string[] args)
	{
		string scene = null;
		string platform = "Android";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--platform" && i + 1 < args.Length)
			{
				platform = args[++i];
			}
			else if (scene == null)
			{
				scene = args[i];
			}
			else
			{
				scene = null;
				break;
			}
		}
		if (scene == null)
		{
			Console.WriteLine("Usage: dotnet run --project example -- SCENE [--platform Android|IPhonePlayer]");
			Console.WriteLine("Scenes: " + string.Join(", ", Host.SceneNames()));
			return 2;
		}
		if (!Host.Start(scene, platform))
		{
			return 1;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Execute(line);
		}
		Host.Finish();
		return 0;
	}
}
