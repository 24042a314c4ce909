using UnityEngine;

/// <summary>
/// Game Center on iOS: signs the player in at start, shows leaderboards and achievements, reports scores
/// and achievements and finds the player's world rank. The game's leaderboard and achievement names are
/// mapped to Game Center ids through the local parameters.
/// </summary>
public class GameCenterProvider : MonoBehaviour
{
	#region Event Handling

	public event AdActionString GetWorldRankSucesfullEvent;
	public event AdAction GetWorldRankFailEvent;
	public event AdAction FalseBackFromBackgroundEvent;

	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	void OnGetWorldRankSucesfull(string rank)
	{
		if (GetWorldRankSucesfullEvent != null)
		{
			GetWorldRankSucesfullEvent(rank);
		}
	}

	void OnGetWorldRankFail()
	{
		if (GetWorldRankFailEvent != null)
		{
			GetWorldRankFailEvent();
		}
	}

	#endregion

	#region Initialization

	/// <summary>
	/// Signs the local player in.
	/// </summary>
	public void Initialize(Transform parent)
	{
		if (parent != null)
		{
			this.transform.parent = parent;
		}
		GameCenter.Authenticate(Authenticated);
	}

	void Authenticated(bool success)
	{
		Logger.Log(success ? "Game Center player signed in: " + GameCenter.PlayerAlias : "Game Center sign-in failed");
	}

	#endregion

	#region Leaderboards

	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		string leaderboard;
		if (TryGetLocalId("leaderboard", leaderboardId, out leaderboard))
		{
			Logger.Log("Show leaderboard " + leaderboard + " for " + timeScope);
			GameCenter.ShowLeaderboard(leaderboard);
			OnFalseBackFromBackground();
		}
	}

	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		Logger.Log("Show leaderboards for " + timeScope);
		GameCenter.ShowLeaderboards();
		OnFalseBackFromBackground();
	}

	public void ReportScore(int score, string leaderboardId)
	{
		string leaderboard;
		if (TryGetLocalId("leaderboard", leaderboardId, out leaderboard))
		{
			GameCenter.ReportScore(score, leaderboard);
		}
	}

	public string GetGameCenterPlayerName()
	{
		return GameCenter.PlayerAlias;
	}

	/// <summary>
	/// Loads the leaderboard's scores and reports the local player's rank, or "_" when the player has
	/// no score there; a failed load reports GetWorldRankFail.
	/// </summary>
	public void GetWorldRank(string leaderboardId)
	{
		string leaderboard;
		if (!TryGetLocalId("leaderboard", leaderboardId, out leaderboard))
		{
			OnGetWorldRankFail();
			return;
		}
		GameCenter.LoadScores(leaderboard, ReceivedWorldRank);
	}

	void ReceivedWorldRank(GameCenterScore[] scores)
	{
		if (scores == null)
		{
			Logger.Log("FAIL TO RECIVE WORLD RANK");
			OnGetWorldRankFail();
			return;
		}
		string rankInString = "_";
		foreach (GameCenterScore score in scores)
		{
			if (score.playerId == GameCenter.PlayerId)
			{
				rankInString = score.rank.ToString();
			}
		}
		OnGetWorldRankSucesfull(rankInString);
	}

	#endregion

	#region Achievement

	public bool IsAchievementReached(string achievementId)
	{
		string achievement;
		return TryGetLocalId("achievement", achievementId, out achievement) && GameCenter.AchievementPercent(achievement) >= 100f;
	}

	public void ReportAchievement(string achievementId, float percent)
	{
		string achievement;
		if (TryGetLocalId("achievement", achievementId, out achievement))
		{
			GameCenter.ReportAchievement(achievement, percent);
		}
	}

	public void ResetAchievements()
	{
		GameCenter.ResetAchievements();
	}

	public void ShowAchievements()
	{
		GameCenter.ShowAchievements();
		OnFalseBackFromBackground();
	}

	#endregion

	/// <summary>
	/// The Game Center id that the local parameters give for the game's name; false when they have none.
	/// </summary>
	bool TryGetLocalId(string kind, string name, out string id)
	{
		id = PluginManager.GetLocalParameter(name);
		if (id == null)
		{
			Logger.Log("Plugin Manager dont have " + kind + "=" + name + " in file with local parameters, please add this tag to local parameters file");
			return false;
		}
		return true;
	}
}
