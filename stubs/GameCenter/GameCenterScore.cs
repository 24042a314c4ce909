// Stand-in for the iOS Game Center service: one entry of a leaderboard.
/// <summary>
/// A score on a leaderboard.
/// </summary>
public class GameCenterScore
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
	/// The player's alias.
	/// </summary>
	public string alias;

	/// <summary>
	/// The score.
	/// </summary>
	public long value;

	/// <summary>
	/// Place on the leaderboard; 1 is the best.
	/// </summary>
	public int rank;
}
