// Stand-in for the iOS Game Center service: signs the local player in, keeps submitted scores per leaderboard and achievements with their percent, and answers score queries from them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game Center. Authenticate signs the local player in a moment later; ReportScore keeps the best
/// score per leaderboard and player; LoadScores answers with a leaderboard's scores ranked (1 = best);
/// ReportAchievement keeps the highest percent per achievement. Show* calls only log. Scores and
/// achievements need a signed-in player. With SdkNetwork.Fail("GameCenter") sign-in, reports and
/// queries fail.
/// </summary>
public static class GameCenter
{
	private const string Sdk = "GameCenter";
	private const string LocalPlayerId = "G:local-player";
	private const string LocalPlayerAlias = "Local Player";

	private static readonly Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
	private static readonly Dictionary<string, float> achievements = new Dictionary<string, float>();
	private static bool authenticated;

	/// <summary>
	/// True once the local player signed in.
	/// </summary>
	public static bool IsAuthenticated
	{
		get
		{
			return authenticated;
		}
	}

	/// <summary>
	/// The signed-in player's id; null before sign-in.
	/// </summary>
	public static string PlayerId
	{
		get
		{
			return authenticated ? LocalPlayerId : null;
		}
	}

	/// <summary>
	/// The signed-in player's alias; null before sign-in.
	/// </summary>
	public static string PlayerAlias
	{
		get
		{
			return authenticated ? LocalPlayerAlias : null;
		}
	}

	/// <summary>
	/// Test hook: signs out and forgets every score and achievement.
	/// </summary>
	public static void ResetForTest()
	{
		authenticated = false;
		scores.Clear();
		achievements.Clear();
	}

	/// <summary>
	/// Signs the local player in; done(true) follows a moment later, done(false) when the network is down.
	/// </summary>
	public static void Authenticate(Action<bool> done)
	{
		SdkStandIn.Log(Sdk, "Authenticate()");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			authenticated = authenticated || !SdkNetwork.IsDown(Sdk);
			SdkStandIn.Log(Sdk, authenticated ? "authenticated as " + LocalPlayerAlias : "authentication failed: network down");
			if (done != null)
			{
				done(authenticated);
			}
		});
	}

	/// <summary>
	/// Submits the local player's score to the leaderboard; the best score per player is kept.
	/// Returns false when it was not kept (not signed in, network down).
	/// </summary>
	public static bool ReportScore(long score, string leaderboardId)
	{
		SdkStandIn.Log(Sdk, "ReportScore(" + score + ", " + leaderboardId + ")");
		if (!CanReach("score not reported"))
		{
			return false;
		}
		if (!scores.ContainsKey(leaderboardId))
		{
			scores[leaderboardId] = new Dictionary<string, long>();
		}
		long kept;
		if (!scores[leaderboardId].TryGetValue(LocalPlayerId, out kept) || score > kept)
		{
			scores[leaderboardId][LocalPlayerId] = score;
		}
		return true;
	}

	/// <summary>
	/// Loads the leaderboard's scores, best first with rank 1; done gets them a moment later, or
	/// null when not signed in or the network is down.
	/// </summary>
	public static void LoadScores(string leaderboardId, Action<GameCenterScore[]> done)
	{
		SdkStandIn.Log(Sdk, "LoadScores(" + leaderboardId + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (!CanReach("scores not loaded"))
			{
				done(null);
				return;
			}
			List<GameCenterScore> list = new List<GameCenterScore>();
			if (scores.ContainsKey(leaderboardId))
			{
				foreach (KeyValuePair<string, long> entry in scores[leaderboardId])
				{
					list.Add(new GameCenterScore { leaderboardId = leaderboardId, playerId = entry.Key, alias = entry.Key == LocalPlayerId ? LocalPlayerAlias : entry.Key, value = entry.Value });
				}
			}
			list.Sort((a, b) => b.value.CompareTo(a.value));
			for (int i = 0; i < list.Count; i++)
			{
				list[i].rank = i + 1;
			}
			done(list.ToArray());
		});
	}

	/// <summary>
	/// Reports progress on an achievement (100 = reached); the highest percent is kept. Returns false
	/// when it was not kept (not signed in, network down).
	/// </summary>
	public static bool ReportAchievement(string achievementId, float percent)
	{
		SdkStandIn.Log(Sdk, "ReportAchievement(" + achievementId + ", " + percent + ")");
		if (!CanReach("achievement not reported"))
		{
			return false;
		}
		float kept;
		if (!achievements.TryGetValue(achievementId, out kept) || percent > kept)
		{
			achievements[achievementId] = percent;
		}
		return true;
	}

	/// <summary>
	/// The kept percent of an achievement; 0 when never reported.
	/// </summary>
	public static float AchievementPercent(string achievementId)
	{
		float kept;
		return achievements.TryGetValue(achievementId, out kept) ? kept : 0f;
	}

	/// <summary>
	/// Resets every achievement of the local player to 0.
	/// </summary>
	public static void ResetAchievements()
	{
		SdkStandIn.Log(Sdk, "ResetAchievements()");
		if (CanReach("achievements not reset"))
		{
			achievements.Clear();
		}
	}

	/// <summary>
	/// Shows one leaderboard.
	/// </summary>
	public static void ShowLeaderboard(string leaderboardId)
	{
		SdkStandIn.Log(Sdk, "ShowLeaderboard(" + leaderboardId + ")");
	}

	/// <summary>
	/// Shows every leaderboard.
	/// </summary>
	public static void ShowLeaderboards()
	{
		SdkStandIn.Log(Sdk, "ShowLeaderboards()");
	}

	/// <summary>
	/// Shows the achievements.
	/// </summary>
	public static void ShowAchievements()
	{
		SdkStandIn.Log(Sdk, "ShowAchievements()");
	}

	private static bool CanReach(string failure)
	{
		if (!authenticated)
		{
			SdkStandIn.Log(Sdk, failure + ": not signed in");
			return false;
		}
		if (SdkNetwork.IsDown(Sdk))
		{
			SdkStandIn.Log(Sdk, failure + ": network down");
			return false;
		}
		return true;
	}
}
