// Stand-in for the ex2D sprite library: a sprite that keeps its colour and horizontal flip; nothing is drawn.
using UnityEngine;

/// <summary>
/// A sprite: its tint colour and whether it is flipped horizontally.
/// </summary>
public class exSprite : MonoBehaviour
{
	/// <summary>
	/// The tint colour.
	/// </summary>
	public Color color = Color.white;

	private bool hFlipped;

	/// <summary>
	/// True while the sprite is flipped horizontally.
	/// </summary>
	public bool isHFlipped
	{
		get
		{
			return hFlipped;
		}
	}

	/// <summary>
	/// Flips the sprite horizontally; a second call flips it back.
	/// </summary>
	public void HFlip()
	{
		hFlipped = !hFlipped;
	}
}
