/*
 * Button that acts on release: it raises ButtonPressed and shows frame 1, then after waitTime
 * seconds of real time it shows frame 0 and raises PostDelay. Releases during the wait still raise
 * ButtonPressed but start no new delay.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(ObserverCollider))]
public class DelayButton : Button
{
    public event Action PostDelay;

    protected bool isWaiting;
    /// <summary>
    /// Static, so one value is shared by every delay button.
    /// </summary>
    public static float waitTime = .2f;

    protected override void HandleColliderTouchUp(ObserverTouch touch)
    {
        base.HandleColliderTouchUp(touch);
        if (!isWaiting)
        {
            ActionEnable();
            StartCoroutine("WaitAndSwitch");
        }
    }

    protected IEnumerator WaitAndSwitch()
    {
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so the flag is set
        // before HandleColliderTouchUp returns.
        isWaiting = true;
        float waitStart = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - waitStart < waitTime)
        {
            yield return null;
        }
        ActionDisable();
        isWaiting = false;
        PostDelayAction();
        OnPostDelay();
    }

    protected virtual void PostDelayAction()
    {

    }

    private void OnPostDelay()
    {
        if (PostDelay != null)
        {
            PostDelay();
        }
    }

    protected virtual void ActionEnable()
    {
        animation.SetFrame(animation.defaultAnimation.name, 1);
    }

    protected virtual void ActionDisable()
    {
        animation.SetFrame(animation.defaultAnimation.name, 0);
    }
}
