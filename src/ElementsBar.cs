/*
 * Segmented bar: Value is clamped to 0..1 and enables that fraction of the element renderers,
 * counting from the start of the array. When no elements are assigned, Start copies or removes
 * child renderers to reach elementCount. It then spaces them evenly across bounds along x,
 * starting from the left or right edge by orientation, and this also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ElementsBar : MonoBehaviour
{
    public enum BarOrientation
    {
        LeftToRight,
        RightToLeft,
    }

    public BarOrientation orientation;
    public int elementCount;

    public float Value
    {
        get { return val; }
        set
        {
            val = Mathf.Clamp01(value);
            MatchBarVisuals();
        }
    }

    /// <summary>
    /// Offset from transform.position, since both the gizmo and the placement add the two together.
    /// </summary>
    public Bounds bounds;
    BoxCollider boxCollider;

    public Renderer[] elements;
    /// <summary>
    /// Writing val directly skips MatchBarVisuals.
    /// </summary>
    public float val;

    // Use this for initialization
    void Start()
    {
        if (elements == null || elements.Length == 0)
        {
            MatchElementCount();
            SetElementPlacement();
        }
    }

    void OnDrawGizmosSelected()
    {
        Bounds displayBounds = new Bounds(bounds.center + transform.position, bounds.size);
        Util.DrawBounds(displayBounds, Color.blue);
    }

    private void MatchBarVisuals()
    {
        // Truncates: 10 elements at 0.35 shows 3.
        int numberOfElementsShown = (int)(elements.Length * val);
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].enabled = i < numberOfElementsShown;
        }
    }

    private void MatchElementCount()
    {
        // The first renderer found, the bar's own included, is the template that gets copied;
        // removal takes elements from the start of the array.
        Renderer original = GetComponentInChildren<Renderer>();

        if (elements == null || elements.Length == 0)
        {
            // With none assigned, the child renderers already there (the template) count as elements.
            elements = GetComponentsInChildren<Renderer>();
        }
        int elementLength = elements.Length;

        if (elementCount > elementLength)
        {
            for (int i = 0; i < elementCount - elementLength; i++)
            {
                var copy = (GameObject)Instantiate(original.gameObject);
                copy.transform.parent = transform;
            }
        }
        else
        {
            for (int i = 0; i < elementLength - elementCount; i++)
            {
                DestroyImmediate(elements[i].gameObject);
            }
        }
    }

    private void SetElementPlacement()
    {
        elements = GetComponentsInChildren<Renderer>();

        int axis = GetAxis();
        int direction = GetDirection();

        Vector3 minCorner = Vector3.zero;
        minCorner[axis] = bounds.extents[axis] * -direction;
        Vector3 elementStart = transform.position + bounds.center + minCorner;

        // Reused as the slot width: the bounds size over the element count, negated for
        // RightToLeft. Example: width 10 and 5 elements, LeftToRight, gives centres -4, -2, 0, 2,
        // 4 from the bounds centre; RightToLeft gives 4, 2, 0, -2, -4.
        minCorner[axis] = -minCorner[axis] * 2 / elements.Length;

        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].transform.position = elementStart + minCorner / 2 + minCorner * i;
        }
    }

    private int GetAxis()
    {
        // LeftToRight (0) and RightToLeft (1) are both under 2, so both give axis 0.
        if ((int)orientation < 2)
        {
            return 0;
        }
        return 1;
    }

    private int GetDirection()
    {
        if (((int)orientation) % 2 == 1)
        {
            return -1;
        }
        return 1;
    }
}
