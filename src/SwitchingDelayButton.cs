/*
 * Delay button that shows OnButton and hides OffButton during the delay, and the reverse
 * otherwise. Start shows OffButton, and nothing changes unless both objects are set.
 */
using UnityEngine;

[RequireComponent(typeof(ObserverCollider))]
public class SwitchingDelayButton : DelayButton
{
    public GameObject OnButton;
    public GameObject OffButton;

    protected override void Start()
    {
        base.Start();
        ActionDisable();
    }

    protected override void ActionEnable()
    {
        if (OnButton != null && OffButton != null)
        {
            OnButton.active = true;
            OffButton.active = false;
        }
    }

    protected override void ActionDisable()
    {
        if (OnButton != null && OffButton != null)
        {
            OffButton.active = true;
            OnButton.active = false;
        }
    }
}
