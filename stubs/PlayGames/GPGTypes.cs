// Stand-in for the Google Play Games services SDK: the player, score, achievement and time-scope types.
/// <summary>
/// A signed-in player.
/// </summary>
public class GPGPlayerInfo
{
	/// <summary>
	/// The player's id.
	/// </summary>
	public string playerId;

	/// <summary>
	/// The player's display name.
	/// </summary>
	public string name;
}

/// <summary>
/// One entry of a leaderboard.
/// </summary>
public class GPGScore
{
	/// <summary>
	/// The leaderboard's id.
	/// </summary>
	public string leaderboardId;

	/// <summary>
	/// The id of the player who holds the score.
	/// </summary>
	public string playerId;

	/// <summary>
	/// The player's display name.
	/// </summary>
	public string displayName;

	/// <summary>
	/// The score.
	/// </summary>
	public long value;

	/// <summary>
	/// The score as shown.
	/// </summary>
	public string formattedScore;

	/// <summary>
	/// Place on the leaderboard; 1 is the best.
	/// </summary>
	public long rank;
}

/// <summary>
/// An achievement's description; only named as a list element type.
/// </summary>
public class GPGAchievementMetadata
{
}

/// <summary>
/// Which scores a leaderboard covers.
/// </summary>
public enum GPGLeaderboardTimeScope
{
	/// <summary>Today's scores.</summary>
	GPGLeaderboardTimeScope_Today,
	/// <summary>This week's scores.</summary>
	GPGLeaderboardTimeScope_Week,
	/// <summary>All scores.</summary>
	GPGLeaderboardTimeScope_AllTime
}
