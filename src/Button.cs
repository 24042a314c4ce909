/*
 * Base class for touch buttons. Awake fills in the collider and sprite animation when the
 * inspector left them empty, and Start subscribes to the collider's touch events. A touch up
 * raises ButtonPressed. Subclasses change the behaviour by overriding the virtual touch handlers
 * and calling OnButtonPressed themselves.
 */
using UnityEngine;

public class Button : ElementGUI
{
    public event System.Action ButtonPressed;
    public ObserverCollider collider;
    public exSpriteAnimation animation;

    protected virtual void Awake()
    {
        if (collider == null)
        {
            collider = GetComponent<ObserverCollider>();
        }

        if (animation == null)
        {
            animation = GetComponentInChildren<exSpriteAnimation>();
        }
    }

    /// <summary>
    /// Runs after Awake, so collider has already been looked up; it must be set by now for the
    /// subscriptions below.
    /// </summary>
    protected virtual void Start()
    {
        collider.TouchUp += HandleColliderTouchUp;
        collider.TouchDown += HandleColliderTouchDown;
        collider.BeginMove += HandleColliderBeginMove;
        collider.EndMove += HandleColliderEndMove;
    }

    private void HandleColliderMoving(ObserverTouch touch)
    {

    }

    protected virtual void HandleColliderTouchDown(ObserverTouch touch)
    {
    }

    private void HandleColliderEndMove(ObserverTouch touch)
    {

    }

    private void HandleColliderBeginMove(ObserverTouch touch)
    {

    }

    protected virtual void OnDestroy()
    {

    }

    protected virtual void HandleColliderTouchUp(ObserverTouch touch)
    {
        OnButtonPressed();
    }

    public virtual void Reset()
    {
        
    }

    protected void OnButtonPressed()
    {
        if (ButtonPressed != null)
        {
            ButtonPressed();
        }
    }
}
