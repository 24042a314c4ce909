/*
 * Slides a menu panel between the GUI camera's view and a point just past one screen edge, either
 * at once or as a tween. Each menu registers with MenuManager in Awake and takes a unique
 * animation ID, so Animate can stop its tween alone. Start uses MenuManager's GUI camera, or the
 * main camera when none is set, then shows default menus and hides the rest.
 */
using System.Collections;
using UnityEngine;

public class Menu : MonoBehaviour
{
	public enum OffscreenPlacement
	{
		Top,
		Right,
		Bottom,
		Left
	}
	
	private static int animationID = 0;
	private int localAnimationID;

	public OffscreenPlacement offscreenPlacement;
	public Ease ease;
	public float animationSpeed = 0.5f;
	public bool isDefault;
	
	private Vector3 offscreenPosition;
	private Vector3 destinationPosition;
	private bool isOffscreen;
	private bool changeDragObserverState;
	
	public float guiZPosition;
	
	Camera cameraGUI;
	
	void Awake()
	{
		// The static counter rises once per menu created, so IDs stay distinct across all menus.
		localAnimationID = animationID++;
		MenuManager.Instance.RegisterMenu(this);
	}
	
	void Start()
	{
		if (MenuManager.Instance.cameraGUI == null)
		{
			cameraGUI = Camera.main;
		}
		else
		{
			cameraGUI = MenuManager.Instance.cameraGUI;
		}
		
		if (isDefault)
		{
			ShowImmediate();
		}
		else
		{
			HideImmediate();
		}
	}
	
	public void Show()
	{
        if(name.Equals("Loading"))
        {
            PluginManager.HideBanner();
        }
		Vector3 dest = cameraGUI.transform.position;
		// Adds guiZPosition minus the camera's local z; with an unparented camera this puts the
		// menu at world z guiZPosition.
		dest.z += guiZPosition - cameraGUI.transform.localPosition.z;
		
		AnimateToDestination(dest);
	}

	public void ShowImmediate()
	{
        if(name.Equals("Loading"))
        {
            PluginManager.HideBanner();
        }
		Vector3 dest = cameraGUI.transform.position;
		dest.z += guiZPosition - cameraGUI.transform.localPosition.z;
		transform.position= dest;     
	}
	
	public void Hide()
	{
		CalculateOffscreenPosition();
		AnimateToDestination(offscreenPosition);
	}

	public void HideImmediate()
	{
		CalculateOffscreenPosition();
		transform.position = offscreenPosition;
	}
	
	void AnimateToDestination(Vector3 destination)
	{
		destinationPosition = destination;
		// A slide still running is cut off, so its wait neither ends the new tween nor turns drag
		// back on.
		StopCoroutine("AnimateToNewPosition");
		StartCoroutine("AnimateToNewPosition");
	}
	
	IEnumerator AnimateToNewPosition()
	{
		// Drag input is switched off during the slide and restored only if it was on before this
		// slide or the one it cut off.
		if (DragObserver.Instance.enabled)
		{
			changeDragObserverState = true;
			DragObserver.Instance.enabled = false;
		}
		Animate.Instance.MoveTo(localAnimationID, transform,
		                        destinationPosition,
		                        animationSpeed, 0, ease);		
		// The wait matches the tween length, after which the tween is stopped and the position
		// snapped to the exact destination.
		yield return new WaitForSeconds(animationSpeed);
		Animate.Instance.Stop(localAnimationID);
		transform.position = destinationPosition;
		if (changeDragObserverState)
		{
			changeDragObserverState = false;
			DragObserver.Instance.enabled = true;
		}
	}
	
	void CalculateOffscreenPosition()
	{
		Vector3 offscreenMultiplier = Vector3.zero;
		Debug.Log("collider=" + collider);
		Debug.Log("collider.bounds=" + collider.bounds);
		Debug.Log("camerGUI=" + cameraGUI);
		// Fills cameraGUI from MenuManager when Start has not set it yet.
		if (cameraGUI == null)
		{
			cameraGUI = MenuManager.Instance.cameraGUI;
		}
		// Example: extents y 2 and orthographicSize 5 put the Top position 7 above the camera, so
		// the menu's near edge just meets the view edge at 5.
		offscreenMultiplier.y = collider.bounds.extents.y + cameraGUI.orthographicSize;
		float aspect = (float)Screen.width/(float)Screen.height;
		
		offscreenMultiplier.x = collider.bounds.extents.x + cameraGUI.orthographicSize * aspect;
		offscreenPosition = Vector3.Scale(GetDirectionVector(), offscreenMultiplier);	
		// z is set before the camera position is added, so the offscreen z becomes camera z plus
		// guiZPosition.
		offscreenPosition.z = guiZPosition;
		offscreenPosition = cameraGUI.transform.position + offscreenPosition;
	}
	
	private Vector3 GetDirectionVector()
	{
		Vector3 direction = Vector3.zero;
		switch(offscreenPlacement)
		{
		case OffscreenPlacement.Top:
			direction.y = 1;
			break;
		case OffscreenPlacement.Right:
			direction.x = 1;
			break;
		case OffscreenPlacement.Bottom:
			direction.y = -1;
			break;
		case OffscreenPlacement.Left:
			direction.x = -1;
			break;
		}
		return direction;
	}
}
