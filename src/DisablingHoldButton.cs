/*
 * Hold button that shows a renderer while held and hides it otherwise, instead of switching
 * animation frames.
 */
using UnityEngine;

[RequireComponent(typeof(ObserverCollider))]
public class DisablingHoldButton : HoldButton
{
    public Renderer stateEnabled;

    protected override void Start()
    {
        base.Start();
        if (stateEnabled == null)
        {
            // GetComponentInChildren also checks this object itself.
            stateEnabled = GetComponentInChildren<Renderer>();
        }
        stateEnabled.enabled = false;
    }

    protected override void ActionEnable()
    {
        stateEnabled.enabled = true;
    }

    protected override void ActionDisable()
    {
        stateEnabled.enabled = false;
    }
}
