/*
 * Moves an object so that its bounds sit in a chosen corner of the orthographic camera tagged
 * cameraTag, inset by margin. Start first measures the bounds, taken from the collider or from the
 * union of all renderers on the object and its children. It then computes the corner position from
 * the camera's half height and the screen aspect. Either axis can instead be left at its bounds
 * center.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CorneredElement : StoringMonoBehaviour
{
	public enum Corner
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public Corner corner;
	public Vector2 margin;
	public bool placeByCollider;
	public string cameraTag = "GUI";
	public bool axisX = true;
	public bool axisY = true;
	Vector3 basePosition;
	Bounds bounds;

	protected virtual void Start()
	{
		CalculateBounds();
		PlaceInCorner();
	}

	protected void CalculateBounds()
	{
		if (placeByCollider)
		{
			bounds = collider.bounds;
		}
		else
		{
			List<Renderer> renderers = new List<Renderer>(GetComponentsInChildren<Renderer>());
			if (renderer != null)
			{
				renderers.Add(renderer);
			}
			// With no renderers, bounds keeps its earlier value, a zero-size Bounds unless it was
			// set before.
			if (renderers.Count > 0)
			{
				bounds = new Bounds(renderers[0].bounds.center, renderers[0].bounds.size);
				for (int i = 1; i < renderers.Count; i++)
				{
					bounds.Encapsulate(renderers[i].bounds);
				}
			}
		}
	}

	protected void PlaceInCorner()
	{
		// First throws if no camera carries cameraTag.
		Camera camera = Camera.allCameras.First(x =>x.gameObject.tag == cameraTag);
		float halfHeight = camera.orthographicSize;
		float aspect = (float)Screen.width/(float)Screen.height;
		float viewWidth = halfHeight * 2 * aspect;
		Vector3 newPosition = camera.transform.position;
		float signX = 1;
		float signY = 1;
		switch (corner)
		{
		case Corner.TopLeft:
			signX = -1;
			signY = 1;
			break;
		case Corner.TopRight:
			signX = 1;
			signY = 1;
			break;
		case Corner.BottomLeft:
			signX = -1;
			signY = -1;
			break;
		case Corner.BottomRight:
			signX = 1;
			signY = -1;
			break;
		}
		Vector2 worldMargin = new Vector2(halfHeight * margin.x, viewWidth * margin.y);
		if (axisY)
		{
			// Example: with the camera at y 0, halfHeight 5, bounds height 2, worldMargin.y 0.5
			// and a top corner, y = 0 + (5 - (1 + 0.5)) = 3.5, so the bounds top sits 0.5 below
			// the view edge at 5.
			newPosition.y += signY * (halfHeight - (bounds.size.y / 2 + worldMargin.y));
		}
		else
		{
			newPosition.y = bounds.center.y;
		}

		if (axisX)
		{
			newPosition.x += signX * (viewWidth / 2 - (bounds.size.x / 2 + worldMargin.x));
		}
		else
		{
			newPosition.x = bounds.center.x;
		}
		newPosition.z = bounds.center.z;
		// Shifts by the pivot-to-bounds offset so the bounds, not the pivot, land in the corner; a
		// disabled axis and z start from the bounds center, so the shift leaves them where they were.
		transform.position = newPosition + (transform.position - bounds.center);
	}
}
