/*
 * Wraps the PlayGameServices plugin for leaderboards, achievements and world-rank lookups, and
 * turns its callbacks into this component's own events. Initialize must run first. It creates the
 * GPGManager object, starts authentication and subscribes to GPGManager's static events, which
 * deliver authentication results and loaded score lists. Callers pass leaderboard and achievement
 * keys, and PluginManager.GetLocalParameter maps each key to a platform id before every plugin
 * call. loginInProgress is set while authentication is pending, and OnApplicationPause uses it to
 * raise FalseBackFromBackgroundEvent; methods that open plugin screens raise the same event right
 * after the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidGPSProvider : MonoBehaviour
{
    #region Event Handling

    /// <summary>
    /// Raised with the local player's rank as a string, or "_" when the loaded scores hold no entry
    /// for that player.
    /// </summary>
    public event AdActionString GetWorldRankSucesfullEvent;

    public event AdAction GetWorldRankFailEvent;

    /// <summary>
    /// Raised with no argument after calls that open plugin screens, and on a pause while sign-in
    /// is pending.
    /// </summary>
    public event AdAction FalseBackFromBackgroundEvent;

    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
    }

    protected void OnGetWorldRankSucesfull(string score)
    {
        if (GetWorldRankSucesfullEvent != null) GetWorldRankSucesfullEvent(score);
    }

    protected void OnGetWorldRankFail()
    {
        if (GetWorldRankFailEvent != null) GetWorldRankFailEvent();
    }

    #endregion

    #region GPG Wrapper functions
    /// <summary>
    /// True from the authenticate call in Initialize until either authentication handler runs; only
    /// OnApplicationPause reads it.
    /// </summary>
    bool loginInProgress = false;
    HashSet<string> completeAchievements;

    /// <summary>
    /// Logs, opens the plugin achievement screen and then raises FalseBackFromBackgroundEvent;
    /// nothing is returned to the caller.
    /// </summary>
    void GetAchievementList(List<GPGAchievementMetadata> achievementList)
    {	
		Logger.Log ("NOT IMPLEMENTED ON ANDROID - Shows achievement list: GetAchievementList");

		if (completeAchievements != null)
		{
			completeAchievements = new HashSet<string>();
		}

		Logger.Log ("GET ACHIEVEMENTS LIST");

        PlayGameServices.showAchievements();


		OnFalseBackFromBackground();
    }

    public bool IsSignedIn()
    {
        return PlayGameServices.isSignedIn();
    }

    /// <summary>
    /// Always returns false after logging, whatever id is passed.
    /// </summary>
    public bool IsAchievementReached(string achievementId)
    {
		Logger.Log ("NOT IMPLEMENTED ON ANDROID: IsAchievementReached");
		return false;
    }

    void ResetAchievementsCompleted()
    {
		Logger.Log ("NOT IMPLEMENTED ON ANDROID: ResetAchievementsCompleted");
    }

	/// <summary>
	/// Logs the error text and raises GetWorldRankFailEvent; the two-argument overload below does
	/// the same without logging the error.
	/// </summary>
	void FailToReciveWorldRank(string error)
	{
		Logger.Log ("FAIL TO RECIVE WORLD RANK =" + error);
		OnGetWorldRankFail();
	}

    #endregion

    #region Initialization

    public void Initialize(Transform parent, string[] ids)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        // Only the first entry is read, and an empty ids array throws IndexOutOfRangeException
        // before any plugin call.
        string leaderboardId = ids[0];

		// Creates the GameObject carrying GPGManager, whose static events are subscribed at the
		// end of this method.
		GameObject go = new GameObject ("GPGManager", typeof(GPGManager));
        PlayGameServices.enableDebugLog(true);

        // Set before authenticate so that a pause during sign-in is already seen by
        // OnApplicationPause.
        loginInProgress = true;
        PlayGameServices.authenticate();

        GPGManager.authenticationSucceededEvent += serviceReadyHandler;


        GPGManager.authenticationFailedEvent += serviceNotReadyHandler;

		// Score loads started by GetWorldRank return through these handlers; for the failure
		// event, the FailToReciveWorldRank overload that matches the event's delegate type is
		// used.
		GPGManager.loadScoresSucceededEvent += RecivedWorldRank;
		GPGManager.loadScoresFailedEvent += FailToReciveWorldRank;
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }
    #endregion

	/// <summary>
	/// Walks every loaded score and keeps the rank of the entry whose playerId equals the local
	/// player's. For example, entries ranked 1, 2 and 3, with rank 3 holding the local id, give
	/// "3". With duplicate matches the last one wins, and with no match the result stays "_".
	/// </summary>
	void RecivedWorldRank(List<GPGScore> scoreList)
    {
        Debug.Log("RecivedWorldRank");
        GPGPlayerInfo info = PlayGameServices.getLocalPlayerInfo();
        Logger.Log("PlayerInfo: " + info.name + " " + info.playerId);

        string rankInString = "_";
        foreach (GPGScore s in scoreList)
        {
           
			Logger.Log("ActScore: " + s.formattedScore
                + " " + s.playerId
                + " " + s.displayName
                + " " + s.leaderboardId
                + " " + s.rank + " ");
            if (s.playerId == info.playerId)
            {
                Logger.Log("MOJ SCORE" + s.rank);
                rankInString = s.rank.ToString();
            }
        }

        OnGetWorldRankSucesfull(rankInString);
    }

    void FailToReciveWorldRank(string leaderboardId, string error)
    {
        Debug.Log("FailToReciveWorldRank");
        OnGetWorldRankFail();
    }

    #region GPG Wrapper functions
    void serviceNotReadyHandler(string error)
    {
		Logger.Log("Service is not ready");
		loginInProgress = false;
    }

    void serviceReadyHandler(string playerId)
    {
		Logger.Log("Service is ready ");
		loginInProgress = false;
    }

    #endregion

    #region Leaderboards

    /// <summary>
    /// Maps the key to a platform id, opens the leaderboard screen for the chosen scope and raises
    /// FalseBackFromBackgroundEvent. A scope outside the three cases opens nothing but still raises
    /// the event.
    /// </summary>
    public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        string leaderboard = PluginManager.GetLocalParameter(leaderboardId);
        switch (timeScope)
        {
            case LeaderboardTimeScope.all:
                PlayGameServices.showLeaderboard(leaderboard, GPGLeaderboardTimeScope.GPGLeaderboardTimeScope_AllTime);
                break;
            case LeaderboardTimeScope.week:
                PlayGameServices.showLeaderboard(leaderboard, GPGLeaderboardTimeScope.GPGLeaderboardTimeScope_Week);
                break;
            case LeaderboardTimeScope.today:
                PlayGameServices.showLeaderboard(leaderboard, GPGLeaderboardTimeScope.GPGLeaderboardTimeScope_Today);
                break;

        }
        OnFalseBackFromBackground();
    }

    public void ReportScore(int score, string leaderboardId)
    {
        string leaderboard = PluginManager.GetLocalParameter(leaderboardId);
        PlayGameServices.submitScore(leaderboard, score);
    }

    public string GetGameCenterPlayerName()
    {
		return PlayGameServices.getLocalPlayerInfo().name;
    }

    /// <summary>
    /// Requests all-time scores. The rank arrives later through RecivedWorldRank or a failure
    /// handler, not from this call.
    /// </summary>
    public void GetWorldRank(string leaderboardId)
    {
		string leaderboard = PluginManager.GetLocalParameter(leaderboardId);
		PlayGameServices.loadScoresForLeaderboard(leaderboard, GPGLeaderboardTimeScope.GPGLeaderboardTimeScope_AllTime, false, false);
		OnFalseBackFromBackground();
	}
	

    /// <summary>
    /// Opens the list of all leaderboards; timeScope is not passed to the plugin.
    /// </summary>
    public void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {
		PlayGameServices.showLeaderboards();


        OnFalseBackFromBackground();
    }


    #endregion

    #region Achievement

    /// <summary>
    /// Unlocks only when percent reaches 100. Partial progress such as 50 makes no plugin call at
    /// all.
    /// </summary>
    public void ReportAchievement(string achievementId, float percent)
    {
        string achievement = PluginManager.GetLocalParameter(achievementId);
        if (percent >= 100f)
        {
            PlayGameServices.unlockAchievement(achievement, true);
        }
    }

    public void ResetAchievements()
    {
		Logger.Log ("NOT IMPLEMENTED ON ANDROID: ResetAchievements");
    }

    public void ShowAchievements()
    {
		PlayGameServices.showAchievements();
		OnFalseBackFromBackground();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Returns false and logs when the key has no local parameter; otherwise the mapped id comes
    /// back through the out argument.
    /// </summary>
    bool TryGetLeaderboard(string leaderboardId, out string leaderboard)
    {
        leaderboard = PluginManager.GetLocalParameter(leaderboardId);
        if (leaderboard == null)
        {
            Logger.Log("Plugin Manager dont have leaderboard=" + leaderboardId + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }
        return true;
    }

    bool TryGetAchievement(string achievementId, out string achievement)
    {
        achievement = PluginManager.GetLocalParameter(achievementId);
        if (achievement == null)
        {
            Logger.Log("Plugin Manager dont have achievement=" + achievementId + " in file with local parameters, please add this tag to local parameters file");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Raises FalseBackFromBackgroundEvent only when the app pauses while authentication is still
    /// pending.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && loginInProgress)
        {
            OnFalseBackFromBackground();
        }
    }
    #endregion

}
