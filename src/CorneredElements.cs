/*
 * Lays a group of objects out in a row or column and then puts the whole group in a screen corner
 * through the base class. Neighbours are spaced by half of each one's renderer bounds plus
 * distanceBetweenElements. Start runs the layout before base.Start, so the corner placement
 * measures the arranged group. An empty elementsGroup falls back to all direct children, laid out
 * to the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorneredElements : CorneredElement
{
	public GameObject[] elementsGroup;
	public ElementsDirection direction;
	public float distanceBetweenElements;

	int counter;
	
	protected override void Start()
	{
		if (elementsGroup.Length == 0)
		{
			SetDefaultParameters();
		}
		PlaceElements();
		base.Start();
	}

	void SetDefaultParameters()
	{
		elementsGroup = new GameObject[transform.GetChildCount()];
		for (int i = 0; i != transform.GetChildCount(); i++)
		{
			elementsGroup[i] = transform.GetChild(i).gameObject;
		}
		direction = ElementsDirection.right;
	}

	protected virtual void PlaceElements()
	{
		if (elementsGroup == null)
			return;
		Vector3 directionVector = Vector3.zero;
		if (direction == ElementsDirection.down)
		{
			directionVector.y = -1;
		}
		else if (direction == ElementsDirection.up)
		{
			directionVector.y = 1;
		}
		else if (direction == ElementsDirection.left)
		{
			directionVector.x = -1;
		}
		else if (direction == ElementsDirection.right)
		{
			directionVector.x = 1;
		}
		for (int i = 0; i != elementsGroup.Length; i++)
		{
			// The first element anchors the chain at the local origin, and each later one is
			// placed relative to its predecessor.
			if (i == 0)
			{
				elementsGroup[i].transform.localPosition = Vector3.zero;
			}
			else
			{
				float step;
				if (direction == ElementsDirection.down || direction == ElementsDirection.up)
				{
					// Example: sizes 2 and 4 along the axis with distanceBetweenElements 0.5 give
					// a step of 1 + 2 + 0.5 = 3.5 between local positions.
					step = CalcualteObjectBounds(elementsGroup[i]).size.y / 2;
					step += CalcualteObjectBounds(elementsGroup[i - 1]).size.y / 2;
				}
				else
				{
					step = CalcualteObjectBounds(elementsGroup[i]).size.x / 2;
					step += CalcualteObjectBounds(elementsGroup[i - 1]).size.x / 2;
				}
				step += distanceBetweenElements;
				elementsGroup[i].transform.localPosition = elementsGroup[i-1].transform.localPosition + directionVector * step;
			}
		}
	}

	protected Bounds CalcualteObjectBounds(GameObject go)
	{
		Bounds bounds;
		List<Renderer> renderers = new List<Renderer>(go.GetComponentsInChildren<Renderer>());
		// Adds go's own renderer; when go is active it is already in the list, and a repeat leaves the
		// bounds the same.
		if (go.renderer != null)
		{
			renderers.Add(go.renderer);
		}
		// An object with no renderers gets zero-size bounds, so it adds only
		// distanceBetweenElements to the spacing.
		if (renderers.Count > 0)
		{
			bounds = new Bounds(renderers[0].bounds.center, renderers[0].bounds.size);
			for (int i = 1; i < renderers.Count; i++)
			{
				bounds.Encapsulate(renderers[i].bounds);
			}
		}
		else
			bounds = new Bounds(Vector3.zero, Vector3.zero);
		return bounds;
	}
	void FixedUpdate()
	{
	}
}
