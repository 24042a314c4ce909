// Stand-in for the Propeller tournament SDK: the listener that a launch reports to.
using System.Collections.Generic;

/// <summary>
/// Receives the results of a Propeller launch.
/// </summary>
public interface IPropellerSDKListener
{
	/// <summary>
	/// The player left the Propeller screens.
	/// </summary>
	void SdkCompletedWithExit();

	/// <summary>
	/// The player starts a tournament match; matchInfo holds "tournamentID" and "matchID".
	/// </summary>
	void SdkCompletedWithMatch(Dictionary<string, string> matchInfo);

	/// <summary>
	/// The SDK failed, for the reason given.
	/// </summary>
	void SdkFailed(string reason);

	/// <summary>
	/// The number of challenges waiting for the player.
	/// </summary>
	void ChallengeCountUpdated(int count);
}
