/*
 * A moving sign whose Text property reads and writes the exSpriteFont found among its children in
 * Awake.
 */
using UnityEngine;

public class TextTab : MovingObject
{
	private exSpriteFont font;

	public string Text {
		get { return font.text; }
		set {
			font.text = value;
		}
	}
	protected override void Awake ()
	{
		base.Awake ();
		font = GetComponentInChildren<exSpriteFont> ();

	}
}
