// Stand-in for the ex2D sprite library: a text sprite that keeps its text and colours; nothing is drawn.
using UnityEngine;

/// <summary>
/// A line of text drawn with a sprite font: its text, gradient colours and outline colour.
/// </summary>
public class exSpriteFont : MonoBehaviour
{
	/// <summary>
	/// The text shown.
	/// </summary>
	public string text = "";

	/// <summary>
	/// Colour at the top of the letters.
	/// </summary>
	public Color topColor = Color.white;

	/// <summary>
	/// Colour at the bottom of the letters.
	/// </summary>
	public Color botColor = Color.white;

	/// <summary>
	/// Colour of the letters' outline.
	/// </summary>
	public Color outlineColor = Color.black;
}
