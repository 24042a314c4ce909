/*
 * Every frame, slides the object sideways from its start position and yaws it in proportion to its
 * world X.
 */
using UnityEngine;

public class PositionBasedChange : StoringMonoBehaviour
{
	public int steps = 3;
	
	public float position;
	
	public float angle = 25;

	exSpriteAnimation animation;
	
	exSprite sprite;
	
	float frameSwitchStep;
	
	float frameSwitchStepCurrent;
	
	int correctFrame;
	Vector3 basePosition;
	
	void Start()
	{
		
		frameSwitchStep = (Road.Instance.ExtentMax + Road.Instance.SideroadWidth) / steps;
		basePosition = transform.localPosition;
	}
	
	
	
	void Update()
	{
		
		SetFrame();
	}
	
	void SetFrame()
	{
		frameSwitchStepCurrent = frameSwitchStep;
		
		// X is normalised to the road width: with ExtentMax + SideroadWidth = 9 and steps = 3, the
		// step is 3, so X = 4.5 gives 4.5/3/3 = 0.5, which is a yaw of 12.5 degrees with angle 25.
		float positionOffset = transform.position.x / frameSwitchStepCurrent / steps;
		
		float angleOffset = positionOffset * angle;
		
		Vector3 rotation = transform.localRotation.eulerAngles;
		rotation.y = angleOffset;
		transform.localRotation = Quaternion.Euler(rotation);
		transform.localPosition = Vector3.right * positionOffset * position + basePosition;
	}
}
