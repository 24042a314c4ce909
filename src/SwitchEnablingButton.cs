/*
 * Switch button that activates the states entry picked by the state and deactivates the other
 * entry; states needs two entries.
 */
using UnityEngine;

[RequireComponent(typeof(ObserverCollider))]
public class SwitchEnablingButton : SwitchButton
{
    public GameObject[] states;

    protected override void SetAnimationState()
    {
        states[Util.BoolToInt(state)].SetActiveRecursively(true);
        states[Util.BoolToInt(!state)].SetActiveRecursively(false);
    }
}
