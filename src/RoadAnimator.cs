/*
 * Texture scroller that copies the car's current speed into baseSpeed each frame before scrolling.
 */
using UnityEngine;

public class RoadAnimator : TextureOffsetChange {
	
	protected override void Update () 
	{
		baseSpeed = UserCar.Instance.CurrentSpeed;
		base.Update();
	}
}
