/*
 * Base for commands run by a SwitchButton on the same object: Awake subscribes
 * HandleButtonStateChange, which subclasses override.
 */
using UnityEngine;

public class SwitchButtonCommand : MonoBehaviour
{
	SwitchButton button;

	protected virtual void Awake()
	{
		button = GetComponent<SwitchButton>();
		button.StateChange += HandleButtonStateChange;
	}

	protected virtual void HandleButtonStateChange (bool isOn)
	{
	}
}
