/*
 * Delay button with a sprite-font caption; Awake pushes the inspector text into the font, and with
 * ExecuteInEditMode this also happens in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CaptionDelayButton : DelayButton
{
    public string text;

    public string Text
    {
        get { return font.text; }
        set
        {
            // Writes to the font only when the value actually changes.
            if (font.text != value)
            {
                font.text = value;
            }
        }
    }

    public exSpriteFont font;

    protected override void Awake()
    {
        base.Awake();

        if (font == null)
        {
            font = GetComponentInChildren<exSpriteFont>();
        }
        Text = text;
    }



}
