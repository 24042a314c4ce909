// Stand-in for the ex2D sprite library: an animation clip, a named list of frames with their lengths.
using System.Collections.Generic;

/// <summary>
/// A sprite animation: its name and its frames, played in order.
/// </summary>
public class exSpriteAnimClip
{
	/// <summary>
	/// One frame of the clip.
	/// </summary>
	public class FrameInfo
	{
		/// <summary>
		/// Seconds the frame stays up while the clip plays.
		/// </summary>
		public float length;
	}

	/// <summary>
	/// The clip's name, by which it is set and played.
	/// </summary>
	public string name = "";

	/// <summary>
	/// The frames in playing order.
	/// </summary>
	public List<FrameInfo> frameInfos = new List<FrameInfo>();
}
