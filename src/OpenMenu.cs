/*
 * Runs a menu button's action after its delay. Three reserved menuName values call plugin features
 * for leaderboards, more games and restoring purchases. Any other name opens that menu through
 * MenuManager, with or without animation, and opening "MainMenu" with animation also shows an ad.
 */
using UnityEngine;

public class OpenMenu : DelayButtonCommand
{
	public string menuName;
	public bool openWithoutAnimation;

	protected override void HandlePostDelay()
	{
		if(menuName == "GameCenterButton")
		{
			Logger.Log(" -------- GameCenterButton---------");
			PluginManager.ShowLeaderboards(LeaderboardTimeScope.all);
		}
		else if(menuName == "PluginsMoreGames")
		{
			Logger.Log(" -------- PluginsMoreGames---------");
			PluginManager.ShowMoreGames();
		}
		else if(menuName == "RestoreInApps")
		{
			Logger.Log(" -------- RestoreInApps---------");
			PluginManager.RestoreInapps();
		}
		else if (openWithoutAnimation)
		{
			MenuManager.Instance.EnableMenuImmediate(menuName);
		}
		else
		{
			
			MenuManager.Instance.EnableMenu(menuName);
			if(menuName == "MainMenu")
			{
				PluginManager.ShowAdWithVariant("MAIN_MENU_AD");
			}
		}
	}
}
