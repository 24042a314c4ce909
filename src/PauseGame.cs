/*
 * Each delayed press toggles pause: odd presses freeze time and audio, and even presses resume
 * them.
 */
using UnityEngine;

public class PauseGame : DelayButtonCommand
{
	bool isOn;
	
	protected override void HandlePostDelay()
	{
		if(!isOn)
		{
			Time.timeScale = 0;
			AudioManager.Instance.Pause();
		}
		else
		{
			Time.timeScale = 1;
			AudioManager.Instance.UnPause();
		}
		isOn = !isOn;
	}
}
