/*
 * Runs a menu button's action after its delay, chosen by modeName. Restart buttons pause time and
 * open the play menu, and back buttons load levelName. The game center button opens the board for
 * the mode stored under "ModePlayed". A bought mode records its number and loads the level, or
 * shows more games for "Delux", and an unbought one asks the shop for a purchase.
 */
using UnityEngine;
using System;

public class LoadLevel : DelayButtonCommand
{
	public static LoadLevel Instance;
	public bool savePref = false;
	public string levelName;
	public string modeName;

	public event System.Action LevelLoading;
	protected override void HandlePostDelay()
	{
		// Time resumes first, so every branch except the restart one, which sets it back to 0,
		// leaves the game running.
		Time.timeScale = 1;
		if (!string.IsNullOrEmpty(modeName) && savePref)
		{
			PlayerPrefs.SetString(PrefNames.LevelType.ToString(), modeName);
		}
		//here we check game mode:
		if (modeName == "RestartPauseButton" || modeName == "PlayAgain")
		{
			Time.timeScale = 0;
			MenuManager.Instance.EnableMenuImmediate("PlayMenu");
		}
		else if (modeName == "BackButtonInGame")
		{
			
			if (PlayerPrefs.GetInt("ModePlayed", 0) == 3)//baby mode:
			{
				PluginManager.ReportScore(LevelManager.Instance.Points, "leaderboardID_Baby");
			}
			OnLevelLoading();
			Application.LoadLevel(levelName);
		}
		else if (modeName == "BackButtonInGameOVER")
		{
			OnLevelLoading();
			Application.LoadLevel(levelName);
		}
		else if (modeName == "GC_inGame")
		{
			int playedMode = PlayerPrefs.GetInt("ModePlayed", 0);
			// ModePlayed values 1 to 4 match Normal, Fun, Baby and Kids as stored below; any other
			// value shows nothing.
			switch (playedMode)
			{
				case 1:
				GC_controler.Instance.ShowGC_NormalMode();
				break;
				case 2:
				GC_controler.Instance.ShowGC_FunMode();
				break;
				case 3:
				GC_controler.Instance.ShowGC_BabyMode();
				break;
				case 4:
				GC_controler.Instance.ShowGC_KidsMode();
				break;
			}
		}
		else if (ShopManager.Instance.IsItemBought(modeName))
		{
			//Set is played in order to display score in GAmeCenter
			switch (modeName)
			{
				case "Normal":
					PlayerPrefs.SetInt("ModePlayed", 1);
					break;
				case "Fun":
					PlayerPrefs.SetInt("ModePlayed", 2);
					break;
				case "Baby":
					PlayerPrefs.SetInt("ModePlayed", 3);
					break;
				case "Kids":
					PlayerPrefs.SetInt("ModePlayed", 4);
					break;
			}
			if (modeName != "Delux")
			{
				Debug.Log("Load level ---   " + levelName);
				OnLevelLoading();
				Application.LoadLevel(levelName);
			}
			else
			{
				PluginManager.ShowMoreGames();
			}
		}
		else
		{
			ShopManager.Instance.AskForPurchuase(modeName);
		}
	}

    public void OnLevelLoading()
    {
        if(LevelLoading != null)
        {
            LevelLoading();
        }
    }
}
