/*
 * Button for press and hold: touch down raises ButtonPressed, shows frame 1 and raises ButtonDown;
 * touch up shows frame 0 and raises ButtonUp.
 */
using UnityEngine;
using System;
using Vectrosity;

[RequireComponent(typeof(ObserverCollider))]
public class HoldButton : Button
{
    public event Action ButtonDown;
    public event Action ButtonUp;

    protected override void HandleColliderTouchUp(ObserverTouch touch)
    {
        // The base is not called, so releasing does not raise ButtonPressed a second time.
        ActionDisable();
        OnButtonUp();
    }

    protected override void HandleColliderTouchDown(ObserverTouch touch)
    {
        base.HandleColliderTouchDown(touch);
        OnButtonPressed();
        ActionEnable();
        OnButtonDown();
    }

    /// <summary>
    /// Subclasses override this pair to show other visuals.
    /// </summary>
    protected virtual void ActionEnable()
    {
        animation.SetFrame(animation.defaultAnimation.name, 1);
    }

    protected virtual void ActionDisable()
    {
        animation.SetFrame(animation.defaultAnimation.name, 0);
    }

    private void OnButtonDown()
    {
        if (ButtonDown != null)
        {
            ButtonDown();
        }
    }

    private void OnButtonUp()
    {
        if (ButtonUp != null)
        {
            ButtonUp();
        }
    }
}
