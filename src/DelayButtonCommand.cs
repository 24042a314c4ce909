/*
 * Base for commands run by a DelayButton on the same object: Awake subscribes HandlePostDelay,
 * which subclasses override.
 */
using UnityEngine;

public class DelayButtonCommand : MonoBehaviour
{
	DelayButton button;

	protected virtual void Awake()
	{
		button = GetComponent<DelayButton>();
		button.PostDelay += HandlePostDelay;
	}

	protected virtual void HandlePostDelay()
	{
	}
}
