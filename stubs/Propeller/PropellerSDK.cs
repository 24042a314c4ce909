// Stand-in for the Propeller tournament SDK: a launch logs and a moment later reports to its listener (a new match, or after a match result the exit); challenge counts come from the challenges recorded.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Propeller. Launch opens the tournament screens, where the player starts a match
/// (SdkCompletedWithMatch a moment later); LaunchWithMatchResult sends a match's result and the
/// player leaves (SdkCompletedWithExit); SyncChallengeCounts tells the listeners in the scene how
/// many challenges wait (0 unless a test recorded some). With SdkNetwork.Fail("Propeller") a launch
/// reports SdkFailed.
/// </summary>
public class PropellerSDK
{
	private const string Sdk = "Propeller";

	private static int matches;
	private static int challenges;

	/// <summary>
	/// Test hook: one more challenge waits for the player.
	/// </summary>
	public static void RecordChallengeForTest()
	{
		challenges++;
	}

	/// <summary>
	/// Test hook: no challenge waits and match numbering starts again.
	/// </summary>
	public static void ResetForTest()
	{
		challenges = 0;
		matches = 0;
	}

	/// <summary>
	/// Opens the tournament screens; the player starts a match, reported to listener a moment later.
	/// </summary>
	public static bool Launch(IPropellerSDKListener listener)
	{
		SdkStandIn.Log(Sdk, "Launch()");
		PlayerLoop.After(SdkStandIn.Moment, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				listener.SdkFailed("network down");
				return;
			}
			matches++;
			Dictionary<string, string> match = new Dictionary<string, string>();
			match.Add("tournamentID", "tournament-1");
			match.Add("matchID", "match-" + matches);
			SdkStandIn.Log(Sdk, "match started: " + match["tournamentID"] + " " + match["matchID"]);
			listener.SdkCompletedWithMatch(match);
		});
		return true;
	}

	/// <summary>
	/// Sends a match's result ("matchID", "tournamentID", "score") and opens the tournament screens,
	/// which the player leaves a moment later.
	/// </summary>
	public static bool LaunchWithMatchResult(Dictionary<string, string> matchResult, IPropellerSDKListener listener)
	{
		List<string> entries = new List<string>();
		foreach (KeyValuePair<string, string> pair in matchResult)
		{
			entries.Add(pair.Key + "=" + pair.Value);
		}
		SdkStandIn.Log(Sdk, "LaunchWithMatchResult(" + string.Join(", ", entries.ToArray()) + ")");
		PlayerLoop.After(SdkStandIn.Moment, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				listener.SdkFailed("network down");
				return;
			}
			listener.SdkCompletedWithExit();
		});
		return true;
	}

	/// <summary>
	/// Asks how many challenges wait; every IPropellerSDKListener in the scene gets the count a moment later.
	/// </summary>
	public static void SyncChallengeCounts()
	{
		SdkStandIn.Log(Sdk, "SyncChallengeCounts()");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				SdkStandIn.Log(Sdk, "challenge counts not synced: network down");
				return;
			}
			foreach (Object behaviour in Object.FindObjectsOfType(typeof(MonoBehaviour)))
			{
				IPropellerSDKListener listener = behaviour as IPropellerSDKListener;
				if (listener != null)
				{
					listener.ChallengeCountUpdated(challenges);
				}
			}
		});
	}
}
