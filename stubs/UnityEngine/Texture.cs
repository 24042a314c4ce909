// Stand-in for the Unity engine (UnityEngine): Texture and Texture2D (no pixels).
namespace UnityEngine
{
	/// <summary>
	/// An image (GUI.DrawTexture takes one; nothing is drawn).
	/// </summary>
	public class Texture : Object
	{
	}

	/// <summary>
	/// A 2D image.
	/// </summary>
	public class Texture2D : Texture
	{
	}
}
