using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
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
	/// The Etcetera prefab: its language arrays come from Resources "PluginManager/EtceteraLanguages" (a plist
	/// of field name to strings); a language the file lacks takes the English array.
	/// </summary>
	private static GameObject EtceteraPrefab()
	{
		GameObject prefab = new GameObject("Etcetera");
		Etcetera_controler controller = prefab.AddComponent<Etcetera_controler>();
		TextAsset file = (TextAsset)Resources.Load("PluginManager/EtceteraLanguages");
		XElement[] items = XDocument.Parse(file.text).Root.Element("dict").Elements().ToArray();
		Dictionary<string, string[]> languages = new Dictionary<string, string[]>();
		for (int i = 0; i + 1 < items.Length; i += 2)
		{
			languages[items[i].Value] = items[i + 1].Elements("string").Select(s => s.Value).ToArray();
		}
		foreach (FieldInfo field in typeof(Etcetera_controler).GetFields())
		{
			if (field.FieldType == typeof(string[]))
			{
				field.SetValue(controller, languages.ContainsKey(field.Name) ? languages[field.Name] : languages["EN"]);
			}
		}
		return prefab;
	}
}
