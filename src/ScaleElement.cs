/*
 * Scales the object once by screen aspect over 0.75: an aspect of 0.75 keeps its scale, and 1.5
 * doubles it.
 */
using UnityEngine;

public class ScaleElement : MonoBehaviour
{
    Vector3 baseScale;
    float aspect;

    void Awake()
    {
        aspect =  (float)Screen.width / (float)Screen.height;
        baseScale = transform.localScale;
        baseScale *= aspect/0.75f;
        transform.localScale = baseScale;
    }
}
