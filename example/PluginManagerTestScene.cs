using UnityEngine;

/// <summary>
/// The "PluginManagerTest" level: the PluginManagerTestScript button grid, the PluginManager object
/// (it starts the platform's manager) and the PluginManagerInappsInitialization, which initialises
/// the in-apps when the manager is ready. On iOS the scene also holds IOSSceneParts, added first so
/// the bubble manager exists when the iOS manager initialises.
/// </summary>
public static class PluginManagerTestScene
{
	public static void Build()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			IOSSceneParts.Add();
		}

		new GameObject("PluginManagerTestScript", typeof(PluginManagerTestScript));
		new GameObject("PluginManager", typeof(PluginManager));
		new GameObject("PluginManagerInappsInitialization", typeof(PluginManagerInappsInitialization));
	}
}
