/*
 * A moving pickup with a PowerupType; Despawn ends it and resets its position to the origin.
 */
using UnityEngine;

public class Powerup : MovingObject
{
	public PowerupType type;

	public void Despawn ()
	{
		End ();
		transform.position = Vector3.zero;
	}
}
