/*
 * Sets the music volume from the switch state, converted to an integer by Util.BoolToInt.
 */
using UnityEngine;

public class ChangeMusic : SwitchButtonCommand
{
	protected override void HandleButtonStateChange (bool isOn)
	{
		base.HandleButtonStateChange (isOn);
		AudioManager.Instance.MusicVolume = Util.BoolToInt(isOn);
	}
}
