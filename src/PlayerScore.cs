/*
 * On game over, writes LevelManager's points into message to show the final score.
 */
using UnityEngine;

public class PlayerScore : Label
{
	public string message = "Your Score: {0}";

	void Start()
	{ 
		LevelManager.Instance.GameOver += HandleGameOver;	
	}

	void HandleGameOver ()
    {
		spriteFont.text = string.Format(message, LevelManager.Instance.Points);
	}
}
