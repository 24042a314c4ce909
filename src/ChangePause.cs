/*
 * Turning the switch on freezes time, pauses audio and shows the pause menu at once, and turning
 * it off reverses all three.
 */
using UnityEngine;

public class ChangePause : SwitchButtonCommand
{
	public GameObject RestartButtonInPD;
	protected override void HandleButtonStateChange (bool isOn)
	{
		if (isOn)
		{
			Time.timeScale = 0;
			AudioManager.Instance.Pause();
			MenuManager.Instance.EnableMenuImmediate("PauseMenu");
		}
		else
		{
			Time.timeScale = 1;
			AudioManager.Instance.UnPause();
			MenuManager.Instance.DisableMenuImmediate("PauseMenu");
		}
	}
}
