using UnityEngine;

/// <summary>
/// What the scenes also hold for the shop. The Menu scene (Add): the Etcetera prefab (Resources
/// "PluginManager/Etcetera") with its language arrays, the Etcetera_controler made from it, which asks
/// before a mode's purchase (the host's `send Etcetera(Clone) KidsPOPUP`, or BabyPOPUP, FunPOPUP,
/// DeluxePOPUP), and the GC_controler that shows the leaderboards. The Game scene (AddInGame): the
/// GC_inGame button on the pause menu, which shows the played mode's leaderboard.
/// </summary>
public static class ShopSceneParts
{
	/// <summary>
	/// Builds the Menu scene's shop parts; call it after the PluginManager object exists.
	/// </summary>
	public static void Add()
	{
		PlayerLoop.RegisterPrefab("PluginManager/Etcetera", EtceteraPrefab());
		// Made through Instance, the only way it subscribes to the popup answers; it is kept across levels.
		_ = Etcetera_controler.Instance;
		new GameObject("GC_controler", typeof(GC_controler));
	}

	/// <summary>
	/// Puts the GC_inGame button on the Game scene's pause menu, above its way back to the menu.
	/// </summary>
	public static void AddInGame(Transform pauseMenu)
	{
		DelayButton button = SceneKit.Button<DelayButton>("GC_inGame", pauseMenu, new Vector2(0f, 1f), new Vector2(2.4f, 1.2f));
		button.gameObject.AddComponent<LoadLevel>().modeName = "GC_inGame";
		SceneKit.Caption(button.transform, "SCORES");
	}

	/// <summary>
	/// The Etcetera prefab with its language arrays: 0 the buy button, 1 the other button, 2 to 9 the title and
	/// message for kids, baby, fun and deluxe. Only English is written; every other language takes it, as
	/// Etcetera_controler does for a language it does not know.
	/// </summary>
	private static GameObject EtceteraPrefab()
	{
		string[] english =
		{
			"Buy", "Not now",
			"Kids mode", "Do you want to buy the Kids mode?",
			"Baby mode", "Do you want to buy the Baby mode?",
			"Fun mode", "Do you want to buy the Fun mode?",
			"Deluxe", "Do you want to buy the Deluxe version?",
		};
		GameObject prefab = new GameObject("Etcetera");
		Etcetera_controler c = prefab.AddComponent<Etcetera_controler>();
		c.EN = c.DE = c.ES = c.FR = c.IT = c.JA = c.KO = c.NL = c.PT = c.RU = c.SV = c.ZH = english;
		return prefab;
	}
}
