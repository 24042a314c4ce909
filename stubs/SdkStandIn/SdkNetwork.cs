// Stand-in for the SDKs' network connection: one switch with which a test makes an SDK's network fail.
using System.Collections.Generic;

/// <summary>
/// The SDK stand-ins whose network is down. Names are the stand-in folder names ("Chartboost",
/// "RevMob", "PlayHaven", "MdotM", "MoPub", "AppLovin", "AdBuddiz", "Burstly", "AdMob", "GoogleIAB",
/// "PlayGames", "Propeller", "Tapjoy", "GameCenter"). A down SDK reports its failure event or listener
/// callback where it would report success.
/// </summary>
public static class SdkNetwork
{
	private static readonly HashSet<string> down = new HashSet<string>();

	/// <summary>
	/// True while the named SDK's network is down.
	/// </summary>
	public static bool IsDown(string sdk)
	{
		return down.Contains(sdk);
	}

	/// <summary>
	/// Takes the named SDK's network down until Restore.
	/// </summary>
	public static void Fail(string sdk)
	{
		down.Add(sdk);
	}

	/// <summary>
	/// Brings every SDK's network back.
	/// </summary>
	public static void Restore()
	{
		down.Clear();
	}
}
