/*
 * Shows short messages in a singleton label, found in the scene on first access to Instance. A
 * message appears only while the level runs and hides after displayMessageDuration. A new message
 * restarts that timer, and game over hides the label at once.
 */
using UnityEngine;
using System.Collections;

public class Message : Label
{
	private static Message instance;
	
	public float displayMessageDuration = 1.0f;
	
	public static Message Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(Message)) as Message;
			}
			return instance;
		}
	}
	
	void Start()
	{
		LevelManager.Instance.GameOver += HandleGameOver;
	}
	
	public void DisplayMessage(string message)
	{
		if (LevelManager.Instance.IsRunning)
		{
			spriteFont.text = message;
			gameObject.renderer.enabled = true;
			StopCoroutine("DisplayMessageFor");
			StartCoroutine("DisplayMessageFor");
		}
	}
	
	IEnumerator DisplayMessageFor()
	{
		yield return new WaitForSeconds(displayMessageDuration);
		gameObject.renderer.enabled = false;
	}
	
	void HandleGameOver ()
	{
		gameObject.renderer.enabled = false;
	}
}
