/*
 * Connects the game to the Propeller SDK: it launches the SDK's UI and, as the SDK's listener,
 * turns its callbacks into events. A match the SDK starts is saved in PlayerPrefs under Propeller_
 * keys so that it survives a restart. Initialize reloads that match, and LaunchPropellerAferMatch
 * reports the score for it once. The social methods only log a warning.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class PropellerSDKProvider : MonoBehaviour, IPropellerSDKListener
{
	public event AdAction FailEvent;

	public event AdAction EndGUIEvent;
	public event AdAction StartMatchEvent;
	public event AdActionInt UpdateChallengeCountEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	
	
	string matchId;
	string tournamentId;
	bool matchIsActive;
	PropellerSDK propeller;
	
	void OnFail()
	{
		if (FailEvent != null)
			FailEvent();
	}
	
	void OnEndGUI()
	{
		if (EndGUIEvent != null)
			EndGUIEvent();
	}
	
	void OnStartMatch()
	{
		if (StartMatchEvent != null)
			StartMatchEvent();
	}
	
	void OnUpdateChallengeCount(int count)
	{
		if (UpdateChallengeCountEvent != null)
			UpdateChallengeCountEvent(count);
	}
	
	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
			FalseBackFromBackgroundEvent();
	}
	
	#region IAdSDKProvider
	#region IAdsProvider implementation
	public void Initialize(Transform parent)
	{
		Logger.Log("START PROPELLER INITIALiZATION");
		
		if (parent != null)
			this.transform.parent = parent;
		
		matchId = PlayerPrefs.GetString("Propeller_matchId", null);
		tournamentId = PlayerPrefs.GetString("Propeller_tournamentId", null);
		// Any stored value other than 0 counts as an active match; a missing key reads as 0, so no
		// match is active.
		matchIsActive = PlayerPrefs.GetInt("Propeller_matchIsActive", 0) == 0 ? false : true;
	}	
	
	public void Initialize()
	{
		Initialize(null);
	}
	
	public bool LaunchPropeller()
	{
		return PropellerSDK.Launch(this);
	}
	
	//	(Optional) Launch Propeller SDK in tournament view
	public bool LaunchPropellerAferMatch(int score)
	{
		// Without an active match, nothing is launched and false is returned.
		if(matchIsActive)
		{
			Dictionary<string, string> matchResult = new Dictionary<string, string>();
			matchResult.Add("matchID", matchId);
			matchResult.Add("tournamentID", tournamentId);
			matchResult.Add("score", "" + score);
			
			// The match is marked finished before the launch, both in PlayerPrefs and in memory,
			// so a second call for the same match returns false even if this launch fails.
			PlayerPrefs.SetInt("Propeller_matchIsActive", 0);
			matchIsActive = false;
			
			return PropellerSDK.LaunchWithMatchResult(matchResult, this);
		}
		else
		{
			return false;
		}
	}
	
	public void GetChallengeCounts()
	{
		// The counts come back later through ChallengeCountUpdated, which raises
		// UpdateChallengeCountEvent.
		PropellerSDK.SyncChallengeCounts();
	}
	
	
	public void SdkSocialLogin(bool allowCache)
	{
		Debug.LogWarning("PropellerSDK SdkSocialLogin not implemented");
	}
	
	public void SdkSocialInvite(string subject, string longMessage, string shortMessage, string linkUrl)
	{
		Debug.LogWarning("PropellerSDK SdkSocialInvite not implemented");
	}
	
	public void SdkSocialShare(string subject, string longMessage, string shortMessage, string linkUrl)
	{
		Debug.LogWarning("PropellerSDK SdkSocialShare not implemented");
	}
	
	#endregion
	#region IPropellerSDKListener
	public void SdkCompletedWithExit()
	{
		
		Logger.Log("PROPELLER SDK left propeller ui");
		OnEndGUI();
	}
	
	public void SdkCompletedWithMatch(Dictionary<string, string> matchInfo)
	{
		Logger.Log("PROPELLER SDK Start Play match in torment");
		// The indexer throws KeyNotFoundException if matchInfo lacks tournamentID or matchID,
		// before anything is saved.
		tournamentId = matchInfo["tournamentID"];
		matchId = matchInfo["matchID"];
		PlayerPrefs.SetString("Propeller_matchId", matchId);
		PlayerPrefs.SetString("Propeller_tournamentId", tournamentId);
		PlayerPrefs.SetInt("Propeller_matchIsActive", 1);
		matchIsActive = true;
		
		OnStartMatch();
	}
	
	public void SdkFailed(string reason)
	{
		Logger.Log("PROPELLER SDK FAIL with reason: " + reason);
		OnFail();
	}
	
	public void ChallengeCountUpdated(int count)
	{
		Logger.Log("PROPELLER SDK challenge Count: " + count);
		OnUpdateChallengeCount(count);
	}
	#endregion
	#endregion
}
