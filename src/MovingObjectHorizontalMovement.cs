/*
 * Each time the linked moving object starts running, runs the inherited slide and plays the clip
 * loaded from Resources at audioResourcePath, if the clip was found.
 */
using UnityEngine;

public class MovingObjectHorizontalMovement : HorizontalMovement
{
	public MovingObject movingObject;

	public string audioResourcePath;

	private AudioClip clip;

	protected override void SetUpTrigger()
	{
		clip = Resources.Load(audioResourcePath) as AudioClip;
		movingObject.StartRunning += Spawn;
	}

	private void Spawn()
	{
		Move();
		if (clip != null)
		{
			AudioManager.Instance.Play(clip);
		}
	}
}
