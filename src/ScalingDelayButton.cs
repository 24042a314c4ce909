/*
 * Delay button that shrinks to a fixed uniform scale of smallScale during the delay, then returns
 * to the scale it had at Start.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ObserverCollider))]
public class ScalingDelayButton : DelayButton
{
    public static float smallScale = .85f;

    private Vector3 Scale
    {
        get
        {
            // An absolute scale, not relative to originalScale.
            return Vector3.one * smallScale;
        }
    }

    Vector3 originalScale;

    protected override void Start()
    {
        base.Start();
        originalScale = transform.localScale;
    }

    protected override void ActionEnable()
    {
        StartCoroutine("ScaleModel");
    }

    protected override void ActionDisable()
    {
        StopCoroutine("ScaleModel");
        transform.localScale = originalScale;
    }

    private IEnumerator ScaleModel()
    {
        float startTime = Time.realtimeSinceStartup;
        float elapsedTime = Time.realtimeSinceStartup - startTime;
        do
        {
            // The first pass has t 0; after that t is elapsed over waitTime (0.1 s of 0.2 gives
            // 0.5), measured from the current scale, so it nears the target early. The final
            // assignment snaps to the target.
            transform.localScale = Vector3.Lerp(transform.localScale, Scale, elapsedTime / waitTime);
            elapsedTime = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        while (elapsedTime < waitTime);
        transform.localScale = Scale;
    }
}
