using UnityEngine;

/// <summary>
/// On means music volume 1, off means 0.
/// </summary>
public class ChangeMusic : SwitchButtonCommand
{
	protected override void HandleButtonStateChange (bool obj)
	{
		base.HandleButtonStateChange (obj);
		AudioManager.Instance.MusicVolume = Util.BoolToInt(obj);
	}
}
