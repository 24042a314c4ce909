// Stand-in for the ex2D sprite library: plays a sprite's animation clip, keeping the current frame and whether it is playing.
using UnityEngine;

/// <summary>
/// Plays the default clip frame by frame; keeps the current clip, frame index and playing state.
/// </summary>
public class exSpriteAnimation : MonoBehaviour
{
	/// <summary>
	/// The clip played by PlayDefault.
	/// </summary>
	public exSpriteAnimClip defaultAnimation = new exSpriteAnimClip();

	private string current = "";
	private int frame;
	private bool playing;
	private float frameTime;

	/// <summary>
	/// Index of the frame shown.
	/// </summary>
	public int frameIndex
	{
		get
		{
			return frame;
		}
	}

	/// <summary>
	/// Shows frame index of the named clip; a playing clip goes on from that frame.
	/// </summary>
	public void SetFrame(string name, int index)
	{
		current = name;
		frame = index;
		frameTime = 0f;
	}

	/// <summary>
	/// True while the named clip plays.
	/// </summary>
	public bool IsPlaying(string name)
	{
		return playing && current == name;
	}

	/// <summary>
	/// Plays the default clip from its first frame; it stops on its last frame.
	/// </summary>
	public void PlayDefault()
	{
		current = defaultAnimation.name;
		frame = 0;
		frameTime = 0f;
		playing = true;
	}

	private void Update()
	{
		if (!playing)
		{
			return;
		}
		frameTime += Time.deltaTime;
		while (playing && frame < defaultAnimation.frameInfos.Count && frameTime >= defaultAnimation.frameInfos[frame].length)
		{
			frameTime -= defaultAnimation.frameInfos[frame].length;
			if (frame + 1 < defaultAnimation.frameInfos.Count)
			{
				frame++;
			}
			else
			{
				playing = false;
			}
		}
		if (frame >= defaultAnimation.frameInfos.Count)
		{
			playing = false;
		}
	}
}
