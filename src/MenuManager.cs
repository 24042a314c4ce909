using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows every Menu of the scene by its object's name. One menu is current (at first the default
/// one); opening another slides the current one out and the new one in. Popups open over the
/// current menu and leave it current.
/// </summary>
public class MenuManager : MonoBehaviour
{
	private static MenuManager instance;

	/// <summary>
	/// The manager in the scene; null when the scene has none.
	/// </summary>
	public static MenuManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(MenuManager)) as MenuManager;
			}
			return instance;
		}
	}

	/// <summary>
	/// The camera menus are placed in front of; Menu falls back to Camera.main when it is null.
	/// </summary>
	public Camera cameraGUI;

	private Dictionary<string, Menu> menus = new Dictionary<string, Menu>();
	private Menu current;

	/// <summary>
	/// Where the scene holds them, opens the Loading menu before each LoadLevel's load and the
	/// GameOverMenu at the level's game over.
	/// </summary>
	void Start()
	{
		if (menus.ContainsKey("Loading"))
		{
			foreach (LoadLevel load in FindObjectsOfType(typeof(LoadLevel)))
			{
				load.LevelLoading += () => EnableMenuImmediate("Loading");
			}
		}
		if (menus.ContainsKey("GameOverMenu") && LevelManager.Instance != null)
		{
			LevelManager.Instance.GameOver += () => EnableMenuImmediate("GameOverMenu");
		}
	}

	public void RegisterMenu(Menu menu)
	{
		menus[menu.name] = menu;
		if (menu.isDefault)
		{
			current = menu;
		}
	}

	/// <summary>
	/// Slides the current menu out and the named one in.
	/// </summary>
	public void EnableMenu(string menuName)
	{
		Menu menu = Find(menuName);
		if (menu == null)
		{
			return;
		}
		if (current != null && current != menu)
		{
			current.Hide();
		}
		menu.Show();
		current = menu;
	}

	/// <summary>
	/// Puts the current menu away and the named one in place at once.
	/// </summary>
	public void EnableMenuImmediate(string menuName)
	{
		Menu menu = Find(menuName);
		if (menu == null)
		{
			return;
		}
		if (current != null && current != menu)
		{
			current.HideImmediate();
		}
		menu.ShowImmediate();
		current = menu;
	}

	/// <summary>
	/// Puts the named menu away at once; if it was current, no menu is current.
	/// </summary>
	public void DisableMenuImmediate(string menuName)
	{
		Menu menu = Find(menuName);
		if (menu == null)
		{
			return;
		}
		menu.HideImmediate();
		if (current == menu)
		{
			current = null;
		}
	}

	/// <summary>
	/// Slides the named menu in over the current one, which stays current.
	/// </summary>
	public void EnablePopup(string menuName)
	{
		Menu menu = Find(menuName);
		if (menu != null)
		{
			menu.Show();
		}
	}

	/// <summary>
	/// Slides the named popup out.
	/// </summary>
	public void DisablePopup(string menuName)
	{
		Menu menu = Find(menuName);
		if (menu != null)
		{
			menu.Hide();
		}
	}

	private Menu Find(string menuName)
	{
		Menu menu;
		if (!menus.TryGetValue(menuName, out menu))
		{
			Logger.Log("MenuManager: no menu named " + menuName);
		}
		return menu;
	}
}
