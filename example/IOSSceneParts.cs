using UnityEngine;

/// <summary>
/// What the PluginManagerTest scene also holds on iOS: the TestPlistAndAppVerReader buttons, the
/// ValvitixBanner with its BubblesManager and bubble camera, and the Bubble prefab that the manager
/// spawns (Resources "PluginManager/Bubble"). Add must run before the plugin manager initialises,
/// because IOSPluginManager hands its providers to ValvitixBanner.Instance.bubbleManager then.
/// </summary>
public static class IOSSceneParts
{
	/// <summary>
	/// Layer of the bubbles, which the bubble camera draws and its raycasts hit.
	/// </summary>
	public const int BubbleLayer = 27;

	/// <summary>
	/// Half the bubble camera's height in world units: the screen is 2 units high.
	/// </summary>
	public const float BubbleCameraSize = 1f;

	/// <summary>
	/// A bubble's diameter in world units.
	/// </summary>
	public const float BubbleSize = 0.4f;

	/// <summary>
	/// Builds the iOS parts into the current scene and registers the Bubble prefab.
	/// </summary>
	public static void Add()
	{
		new GameObject("TestPlistAndAppVerReader", typeof(TestPlistAndAppVerReader));

		GameObject cameraObject = new GameObject("BubbleCamera");
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		Camera bubbleCamera = cameraObject.AddComponent<Camera>();
		bubbleCamera.orthographic = true;
		bubbleCamera.orthographicSize = BubbleCameraSize;
		// Nothing is drawn until StartBubbles adds the bubble layer.
		bubbleCamera.cullingMask = 0;

		GameObject banner = new GameObject("ValvitixBanner");
		GameObject bubbles = new GameObject("BubblesManager");
		bubbles.transform.parent = banner.transform;
		BubblesManager manager = bubbles.AddComponent<BubblesManager>();
		manager.bubbleCamera = bubbleCamera;
		manager.bubbleLayer = BubbleLayer;
		banner.AddComponent<ValvitixBanner>().bubbleManager = manager;

		PlayerLoop.RegisterPrefab("PluginManager/Bubble", Bubble());
	}

	/// <summary>
	/// The bubble: a round collider and a renderer on the bubble layer, with the ad's icon inside.
	/// </summary>
	private static GameObject Bubble()
	{
		GameObject bubble = new GameObject("Bubble");
		bubble.layer = BubbleLayer;
		bubble.transform.localScale = Vector3.one * BubbleSize;
		bubble.AddComponent<MeshRenderer>();
		bubble.AddComponent<SphereCollider>();

		GameObject icon = new GameObject("Icon");
		icon.layer = BubbleLayer;
		icon.transform.parent = bubble.transform;
		icon.transform.localPosition = new Vector3(0f, 0f, -0.01f);
		icon.transform.localScale = Vector3.one * 0.6f;
		icon.AddComponent<MeshRenderer>();

		bubble.AddComponent<BubbleAd>().icon = icon.transform;
		return bubble;
	}
}
