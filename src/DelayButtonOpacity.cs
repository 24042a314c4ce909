/*
 * Delay button whose visual hooks are empty, so a press only raises ButtonPressed and, after the
 * delay, PostDelay.
 */
using UnityEngine;

public class DelayButtonOpacity : DelayButton
{
    public Color regularColor;
    public Color tapColor;

    protected override void Start()
    {
        base.Start();
    }

    protected override void ActionEnable()
    {
    }

    protected override void ActionDisable()
    {
    }
}
