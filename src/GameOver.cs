/*
 * Shows a game over label with the score and a restart countdown, then loads the scene numbered
 * level. The label stays hidden until LevelManager raises GameOver. isCounting keeps repeated
 * events from starting a second countdown, which ticks once per second down from 5.
 */
using UnityEngine;
using System.Collections;

public class GameOver : Label
{
	public int level;
	bool isCounting;
	int restartCounter = 5;
	string textMessage = "Game Over with score of {0}\nRestarting in {1}";
	
	void Start()
	{
		spriteFont.text = textMessage + restartCounter;
		renderer.enabled = false;
		LevelManager.Instance.GameOver += HandleGameOver;
	}
	
	void HandleGameOver() 
	{
		if(!isCounting)
		{
			StartCoroutine("GameOverCountdown");		
		}
	}
	
	IEnumerator GameOverCountdown()
	{
		isCounting = true;
		spriteFont.renderer.enabled = true;
		while(restartCounter > 0)
		{
			spriteFont.text = string.Format(textMessage, LevelManager.Instance.Points.ToString("F0"), restartCounter);
			restartCounter--;
			yield return new WaitForSeconds(1);
		}
		Application.LoadLevel(level);
	}
}
