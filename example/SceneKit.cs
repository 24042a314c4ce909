using UnityEngine;

/// <summary>
/// Builds the GUI pieces the scenes share: the GUI camera, sprites, buttons and menus, as the scene files would
/// hold them. A button is a GameObject on the GUI layer with a BoxCollider, an ObserverCollider, and its sprite
/// (a renderer, exSprite and exSpriteAnimation) scaled to its size; the caller adds the button script and its
/// commands. Sizes and positions are in world units of the GUI camera (orthographic size 5: 10 units high).
/// </summary>
public static class SceneKit
{
	/// <summary>
	/// Layer of everything the GUI camera draws and DragObserver hits.
	/// </summary>
	public const int GuiLayer = 8;

	/// <summary>
	/// Local z of buttons in front of their menu, so a ray meets them before the menu's own collider.
	/// </summary>
	public const float ButtonZ = -1f;

	/// <summary>
	/// An orthographic camera tagged "GUI" (CorneredElement looks for that tag) that draws the GUI layer only.
	/// </summary>
	public static Camera GuiCamera(Vector3 position)
	{
		GameObject go = new GameObject("GUICamera");
		go.tag = "GUI";
		go.layer = GuiLayer;
		go.transform.position = position;
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		camera.cullingMask = 1 << GuiLayer;
		return camera;
	}

	/// <summary>
	/// The DragObserver and MenuManager of a scene, both looking through the GUI camera.
	/// </summary>
	public static void Managers(Camera guiCamera)
	{
		GameObject go = new GameObject("GUIManagers");
		go.AddComponent<DragObserver>().hitCamera = guiCamera;
		go.AddComponent<MenuManager>().cameraGUI = guiCamera;
	}

	/// <summary>
	/// An empty object on the GUI layer under parent (null: the root) at localPosition.
	/// </summary>
	public static GameObject Node(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.layer = GuiLayer;
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// A sprite of the given size: a renderer (its bounds are the size), exSprite and an exSpriteAnimation whose
	/// default clip, named after the object, has frame 0 (up) and frame 1 (pressed or on).
	/// </summary>
	public static GameObject Sprite(string name, Transform parent, Vector3 localPosition, Vector2 size)
	{
		GameObject go = Node(name, parent, localPosition);
		go.transform.localScale = new Vector3(size.x, size.y, 1f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<exSprite>();
		exSpriteAnimation animation = go.AddComponent<exSpriteAnimation>();
		animation.defaultAnimation.name = name;
		animation.defaultAnimation.frameInfos.Add(new exSpriteAnimClip.FrameInfo());
		animation.defaultAnimation.frameInfos.Add(new exSpriteAnimClip.FrameInfo());
		return go;
	}

	/// <summary>
	/// A button of kind T (Button, DelayButton, HoldButton, SwitchButton, ...) at localPosition, z ButtonZ: its
	/// sprite, a BoxCollider over it and an ObserverCollider. A DisablingHoldButton takes the first renderer it
	/// finds, the button's own; set its stateEnabled before the first frame to use a pressed overlay instead.
	/// </summary>
	public static T Button<T>(string name, Transform parent, Vector2 localPosition, Vector2 size) where T : Button
	{
		GameObject go = Sprite(name, parent, new Vector3(localPosition.x, localPosition.y, ButtonZ), size);
		go.AddComponent<BoxCollider>();
		go.AddComponent<ObserverCollider>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A caption under parent: an exSpriteFont showing text.
	/// </summary>
	public static exSpriteFont Caption(Transform parent, string text)
	{
		exSpriteFont font = Node("Caption", parent, Vector3.zero).AddComponent<exSpriteFont>();
		font.text = text;
		return font;
	}

	/// <summary>
	/// An object for a menu named name, placed where the GUI camera shows menus (guiZ in front of it); build its
	/// content under it, then call Menu().
	/// </summary>
	public static GameObject MenuRoot(string name, Camera guiCamera, float guiZ)
	{
		Vector3 position = guiCamera.transform.position;
		position.z += guiZ;
		return Node(name, null, position);
	}

	/// <summary>
	/// Makes root a Menu of the given size (its BoxCollider, whose bounds Menu hides it by, and which stops
	/// touches to what lies behind it). The Menu is added last, so its Start runs after the content's and the
	/// content is laid out while the menu is still in front of the camera.
	/// </summary>
	public static Menu Menu(GameObject root, Vector2 size, Menu.OffscreenPlacement placement, bool isDefault, float guiZ)
	{
		BoxCollider box = root.AddComponent<BoxCollider>();
		box.size = new Vector3(size.x / root.transform.localScale.x, size.y / root.transform.localScale.y, 1f);
		// Menu registers itself in Awake, so its fields are set while the object is inactive.
		root.active = false;
		Menu menu = root.AddComponent<Menu>();
		menu.offscreenPlacement = placement;
		menu.isDefault = isDefault;
		menu.guiZPosition = guiZ;
		menu.ease = Ease.EaseOutQuad;
		root.active = true;
		return menu;
	}
}
