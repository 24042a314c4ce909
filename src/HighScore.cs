/*
 * On game over, shows the score stored in PlayerPrefs under the current leaderboard name,
 * formatted into message.
 */
using UnityEngine;

public class HighScore : Label
{
	public PrefNames prefName;
	public string message = "High Score: {0}";

	void Start()
	{
		LevelManager.Instance.GameOver += HandleGameOver;	
	}

	void HandleGameOver ()
	{
		Debug.Log("DISPLAYING HISCORE " + PlayerPrefs.GetInt(prefName.ToString()));
		spriteFont.text = string.Format(message, PlayerPrefs.GetInt(LevelManager.Instance.GetLeaderboardName()));
	}
}
