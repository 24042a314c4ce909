/*
 * Gives UI elements a Bounds property: the world-space union of every renderer on the object and
 * its children, rebuilt on each read while recalculateBounds is true.
 */
using UnityEngine;
using Vectrosity;

public class ElementGUI : MonoBehaviour
{
    protected Bounds bounds;
    private bool recalculateBounds = true;

    public Bounds Bounds
    {
        get
        {
            if(recalculateBounds)
            {
                CalculateBounds();
            }

            return bounds;
        }
    }

    private void CalculateBounds()
    {
        var renderers = GetComponentsInChildren<Renderer>();

        // With no renderers, bounds keeps its previous value.
        if(renderers.Length > 0)
        {
            bounds = new Bounds(renderers[0].bounds.center, renderers[0].bounds.size);
            for (int i = 1; i < renderers.Length; i++)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
        }
    }
}
