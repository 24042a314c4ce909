// Stand-in for the Google Play Games services SDK: the manager that receives the native callbacks and raises the SDK's events.
using System;
using System.Collections.Generic;

/// <summary>
/// Receives Play Games' native callbacks by name (on the object "GPGManager") and raises the
/// matching static events.
/// </summary>
public class GPGManager : SdkManager<GPGManager>
{
	/// <summary>
	/// The local player signed in; the argument is the player id.
	/// </summary>
	public static event Action<string> authenticationSucceededEvent;

	/// <summary>
	/// Sign-in failed; the argument is the error.
	/// </summary>
	public static event Action<string> authenticationFailedEvent;

	/// <summary>
	/// A leaderboard's scores arrived, ranked.
	/// </summary>
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;

	/// <summary>
	/// A leaderboard's scores could not be loaded; the arguments are the leaderboard id and the error.
	/// </summary>
	public static event Action<string, string> loadScoresFailedEvent;

	/// <summary>
	/// Native callback: the local player signed in.
	/// </summary>
	public void authenticationSucceeded(string playerId)
	{
		SdkStandIn.Log("PlayGames", "authenticationSucceeded(" + playerId + ")");
		PlayGameServices.SetSignedIn(true);
		if (authenticationSucceededEvent != null)
		{
			authenticationSucceededEvent(playerId);
		}
	}

	/// <summary>
	/// Native callback: sign-in failed.
	/// </summary>
	public void authenticationFailed(string error)
	{
		SdkStandIn.Log("PlayGames", "authenticationFailed(" + error + ")");
		if (authenticationFailedEvent != null)
		{
			authenticationFailedEvent(error);
		}
	}

	/// <summary>
	/// Native callback: loading the leaderboard's scores failed.
	/// </summary>
	public void loadScoresFailed(string leaderboardId)
	{
		RaiseLoadScoresFailed(leaderboardId, "failed");
	}

	internal static void RaiseLoadScoresFailed(string leaderboardId, string error)
	{
		SdkStandIn.Log("PlayGames", "loadScoresFailed(" + leaderboardId + ", " + error + ")");
		if (loadScoresFailedEvent != null)
		{
			loadScoresFailedEvent(leaderboardId, error);
		}
	}

	internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores)
	{
		SdkStandIn.Log("PlayGames", "loadScoresSucceeded(" + scores.Count + " scores)");
		if (loadScoresSucceededEvent != null)
		{
			loadScoresSucceededEvent(scores);
		}
	}
}
