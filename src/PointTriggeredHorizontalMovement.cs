/*
 * Moves this object each time the linked PointBasedEvent fires, and plays a clip loaded once from
 * Resources if that load succeeded.
 */
using UnityEngine;

public class PointTriggeredHorizontalMovement : HorizontalMovement
{
	public PointBasedEvent pointEvent;
	public string audioResourcePath;
	private AudioClip clip;

	protected override void SetUpTrigger ()
	{
		clip = Resources.Load (audioResourcePath) as AudioClip;
		pointEvent.PointThresholdReached += Spawn;
	}

	private void Spawn ()
	{
		Move ();

		if (clip != null)
			AudioManager.Instance.Play (clip);
	}
}
