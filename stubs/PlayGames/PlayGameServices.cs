// Stand-in for the Google Play Games services SDK: signs the local player in, keeps submitted scores per leaderboard and unlocked achievements, and answers score queries from them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Play Games. authenticate signs the local player in a moment later (GPGManager's
/// authenticationSucceededEvent); submitted scores are kept per leaderboard and player (the best
/// one counts) and loadScoresForLeaderboard answers with them ranked, 1 = best; time scopes are
/// treated alike. show* calls only log. With SdkNetwork.Fail("PlayGames") sign-in, submits and
/// queries fail.
/// </summary>
public static class PlayGameServices
{
	private const string Sdk = "PlayGames";

	private static readonly GPGPlayerInfo localPlayer = new GPGPlayerInfo { playerId = "local-player", name = "Local Player" };
	private static readonly Dictionary<string, Dictionary<string, GPGScore>> scores = new Dictionary<string, Dictionary<string, GPGScore>>();
	private static readonly HashSet<string> unlocked = new HashSet<string>();
	private static bool signedIn;

	/// <summary>
	/// Test hook: signs out and forgets every score and achievement.
	/// </summary>
	public static void ResetForTest()
	{
		signedIn = false;
		scores.Clear();
		unlocked.Clear();
	}

	/// <summary>
	/// Turns the SDK's own logging on or off.
	/// </summary>
	public static void enableDebugLog(bool enable)
	{
		SdkStandIn.Log(Sdk, "enableDebugLog(" + enable + ")");
	}

	/// <summary>
	/// Signs the local player in; authenticationSucceededEvent or authenticationFailedEvent follows.
	/// </summary>
	public static void authenticate()
	{
		SdkStandIn.Log(Sdk, "authenticate()");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				GPGManager.Instance.authenticationFailed("network down");
			}
			else
			{
				GPGManager.Instance.authenticationSucceeded(localPlayer.playerId);
			}
		});
	}

	/// <summary>
	/// True once the local player signed in.
	/// </summary>
	public static bool isSignedIn()
	{
		return signedIn;
	}

	/// <summary>
	/// The local player.
	/// </summary>
	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return localPlayer;
	}

	/// <summary>
	/// Submits the local player's score to the leaderboard; the best score per player is kept.
	/// </summary>
	public static void submitScore(string leaderboardId, long score)
	{
		SdkStandIn.Log(Sdk, "submitScore(" + leaderboardId + ", " + score + ")");
		if (!signedIn || SdkNetwork.IsDown(Sdk))
		{
			SdkStandIn.Log(Sdk, "score not submitted: " + (signedIn ? "network down" : "not signed in"));
			return;
		}
		if (!scores.ContainsKey(leaderboardId))
		{
			scores[leaderboardId] = new Dictionary<string, GPGScore>();
		}
		GPGScore kept;
		if (!scores[leaderboardId].TryGetValue(localPlayer.playerId, out kept) || score > kept.value)
		{
			scores[leaderboardId][localPlayer.playerId] = new GPGScore
			{
				leaderboardId = leaderboardId,
				playerId = localPlayer.playerId,
				displayName = localPlayer.name,
				value = score,
				formattedScore = score.ToString()
			};
		}
	}

	/// <summary>
	/// Loads the leaderboard's scores; loadScoresSucceededEvent follows with them ranked by value
	/// (rank 1 = best), loadScoresFailedEvent when not signed in or the network is down.
	/// </summary>
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
	{
		SdkStandIn.Log(Sdk, "loadScoresForLeaderboard(" + leaderboardId + ", " + timeScope + ", " + isSocial + ", " + personalWindow + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (!signedIn || SdkNetwork.IsDown(Sdk))
			{
				GPGManager.RaiseLoadScoresFailed(leaderboardId, signedIn ? "network down" : "not signed in");
				return;
			}
			List<GPGScore> list = new List<GPGScore>();
			if (scores.ContainsKey(leaderboardId))
			{
				list.AddRange(scores[leaderboardId].Values);
			}
			list.Sort((a, b) => b.value.CompareTo(a.value));
			for (int i = 0; i < list.Count; i++)
			{
				list[i].rank = i + 1;
			}
			GPGManager.RaiseLoadScoresSucceeded(list);
		});
	}

	/// <summary>
	/// Unlocks the achievement for the local player; it stays unlocked.
	/// </summary>
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		SdkStandIn.Log(Sdk, "unlockAchievement(" + achievementId + ", " + showsCompletionNotification + ")");
		if (!signedIn || SdkNetwork.IsDown(Sdk))
		{
			SdkStandIn.Log(Sdk, "achievement not unlocked: " + (signedIn ? "network down" : "not signed in"));
			return;
		}
		unlocked.Add(achievementId);
	}

	/// <summary>
	/// True once the achievement was unlocked.
	/// </summary>
	public static bool isAchievementUnlocked(string achievementId)
	{
		return unlocked.Contains(achievementId);
	}

	/// <summary>
	/// Shows one leaderboard.
	/// </summary>
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		SdkStandIn.Log(Sdk, "showLeaderboard(" + leaderboardId + ", " + timeScope + ")");
	}

	/// <summary>
	/// Shows the list of leaderboards.
	/// </summary>
	public static void showLeaderboards()
	{
		SdkStandIn.Log(Sdk, "showLeaderboards()");
	}

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public static void showAchievements()
	{
		SdkStandIn.Log(Sdk, "showAchievements()");
	}

	internal static void SetSignedIn(bool value)
	{
		signedIn = value;
	}
}
