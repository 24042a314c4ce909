/*
 * Sets the sound volume from the switch state, converted to an integer by Util.BoolToInt.
 */
using UnityEngine;

public class ChangeSound : SwitchButtonCommand
{
	protected override void HandleButtonStateChange (bool isOn)
	{
		base.HandleButtonStateChange (isOn);
		AudioManager.Instance.SoundVolume = Util.BoolToInt(isOn);
	}
}
