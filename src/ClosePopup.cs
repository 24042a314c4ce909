/*
 * Closes the popup named by menuName once the delay button's delay ends.
 */
using UnityEngine;

public class ClosePopup : DelayButtonCommand
{
	public string menuName;

	protected override void HandlePostDelay()
	{
		MenuManager.Instance.DisablePopup(menuName);
	}
}
