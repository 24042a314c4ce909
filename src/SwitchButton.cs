/*
 * Toggle button: each release flips state, updates the visuals, saves the value in PlayerPrefs
 * under prefName's name unless it is Default, and raises StateChange. Start loads the saved value,
 * falling back to defaultState, and raises StateChange once so listeners see the starting state.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(ObserverCollider))]
public class SwitchButton : Button
{
    public event Action<bool> StateChange;

    public PrefNamesInt prefName;
    public bool defaultState;
    protected bool state;

    protected override void Start()
    {
        base.Start();

        // With Default, state starts false and defaultState is not read.
        if (prefName != PrefNamesInt.Default)
        {
            state = Util.IntToBool(PlayerPrefs.GetInt(prefName.ToString(), Util.BoolToInt(defaultState)));
        }

        SetAnimationState();
        OnStateChange();
    }

    protected override void HandleColliderTouchUp(ObserverTouch touch)
    {
        // Runs first, so ButtonPressed listeners see the old state.
        base.HandleColliderTouchUp(touch);

        state = !state;
        SetAnimationState();
        if (prefName != PrefNamesInt.Default)
        {
            PlayerPrefs.SetInt(prefName.ToString(), Util.BoolToInt(state));
        }
        OnStateChange();
    }

    protected virtual void SetAnimationState()
    {
        animation.SetFrame(animation.defaultAnimation.name, Util.BoolToInt(state));
    }

    private void OnStateChange()
    {
        if (StateChange != null)
        {
            StateChange(state);
        }
    }

    /// <summary>
    /// Same toggle as a release, but without raising ButtonPressed.
    /// </summary>
    public void OnBackPressed()
    {
        state = !state;
        SetAnimationState();
        if (prefName != PrefNamesInt.Default)
        {
            PlayerPrefs.SetInt(prefName.ToString(), Util.BoolToInt(state));
        }
        OnStateChange();
    }
}
