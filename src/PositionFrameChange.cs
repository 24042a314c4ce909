/*
 * Every frame, picks a frame of the sprite's default animation from the object's world X, with the
 * middle frame at X zero, and mirrors the sprite left of the middle.
 */
using UnityEngine;

public class PositionFrameChange : StoringMonoBehaviour
{
	exSpriteAnimation animation;
	
	exSprite sprite;
	
	float frameSwitchStep;
	
	float frameSwitchStepCurrent;
	
	int correctFrame;
	
	float lastFrameIndex = -1;
	
	void Start()
	{
		animation = GetComponent<exSpriteAnimation>();
		sprite = GetComponent<exSprite>();
		
		frameSwitchStep = (Road.Instance.ExtentMax + Road.Instance.SideroadWidth) / animation.defaultAnimation.frameInfos.Count;
	}
	
	
	
	void Update()
	{
		
		SetFrame();
	}
	
	void SetFrame()
	{
		frameSwitchStepCurrent = frameSwitchStep * transform.parent.localScale.x;
		
		// Example: 6 frames, road width 12 and parent scale 1 give a step of 2. X = -3 gives
		// (int)(-1.5) = -1, plus 3 is frame 2, which is below the middle, so the sprite is
		// flipped.
		correctFrame = (int)(transform.position.x / frameSwitchStepCurrent) + animation.defaultAnimation.frameInfos.Count / 2;
		
		if (lastFrameIndex != correctFrame)
		{
			if (correctFrame < animation.defaultAnimation.frameInfos.Count / 2)
			{
				if (!sprite.isHFlipped)
				{
					sprite.HFlip();
				}
			}
			else
			{
				if (sprite.isHFlipped)
				{
					sprite.HFlip();
				}
			}
			animation.SetFrame(animation.defaultAnimation.name, correctFrame);
			lastFrameIndex = correctFrame;
		}
	}
}
