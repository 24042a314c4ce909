/*
 * Hold button that records whether it is held at all times but passes touches on only while the
 * level has started. If it is still held when GameStarted fires, it replays a touch down.
 */
using UnityEngine;

public class GameLockedHoldButton : DisablingHoldButton
{
    public bool IsPressed { get; set; }

    protected override void Start()
    {
        base.Start();
        LevelManager.Instance.GameStarted += HandleGameStarted;
    }

    private void HandleGameStarted()
    {
        if (IsPressed)
        {
            // Goes through the override below, so IsStarted is checked again.
            HandleColliderTouchDown(new ObserverTouch(0));
        }
    }

    protected override void HandleColliderTouchDown(ObserverTouch touch)
    {
        IsPressed = true;
        if (LevelManager.Instance.IsStarted)
        {
            base.HandleColliderTouchDown(touch);
        }
    }

    protected override void HandleColliderTouchUp(ObserverTouch touch)
    {
        IsPressed = false;
        if (LevelManager.Instance.IsStarted)
        {
            base.HandleColliderTouchUp(touch);
        }
    }
}
