using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the level: counts down, starts the game, adds points with the distance driven, raises the
/// car's base speed at intervals, keeps the lives and ends the game (or respawns the car) when they
/// run out, saving the high score under the mode's leaderboard name.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Stages the level goes through.
	/// </summary>
	public enum LevelState
	{
		START
	}

	private static LevelManager instance;

	/// <summary>
	/// The level's manager, found in the scene on first use.
	/// </summary>
	public static LevelManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			}
			return instance;
		}
	}

	/// <summary>
	/// Raised with START once the game has started and Points reach multiSpawnThreshold.
	/// </summary>
	public event Action<LevelState> LevelStateChange;

	/// <summary>
	/// Raised when the last life is lost in a mode without respawn.
	/// </summary>
	public event Action GameOver;

	/// <summary>
	/// Raised when the last life is lost in a respawn mode; the car comes back with full lives.
	/// </summary>
	public event Action GameRestart;

	/// <summary>
	/// Raised when the countdown ends and the game starts.
	/// </summary>
	public event Action GameStarted;

	/// <summary>
	/// Raised with the lives left whenever they change.
	/// </summary>
	public event Action<int> LifeChange;

	/// <summary>
	/// Raised once a second with the countdown value, from countdown down to 0 (the start).
	/// </summary>
	public event Action<int> CountDownChange;

	/// <summary>
	/// Seconds counted down before the start.
	/// </summary>
	public int countdown = 3;

	/// <summary>
	/// Points per unit of distance driven.
	/// </summary>
	public float pointMultiplier = 1f;

	/// <summary>
	/// Seconds between two raises of the car's base speed.
	/// </summary>
	public float speedIncreaseInterval = 10f;

	/// <summary>
	/// How much each raise adds to the car's base speed.
	/// </summary>
	public float speedIncrease = 5f;

	/// <summary>
	/// Points from which multi-lane traffic is allowed (LevelStateChange START); 0 means at the start.
	/// </summary>
	public float multiSpawnThreshold;

	/// <summary>
	/// Lives at the start and after a respawn.
	/// </summary>
	public int maxLives = 3;

	/// <summary>
	/// When set, losing the last life respawns the car (GameRestart) instead of ending the game.
	/// </summary>
	public bool respawn;

	private float points;
	private float speedIncreaseTimer;
	private bool multiSpawnReached;

	/// <summary>
	/// Whole points scored: the distance driven since the start, each unit worth pointMultiplier.
	/// </summary>
	public int Points
	{
		get { return (int)points; }
	}

	/// <summary>
	/// True from the end of the countdown on.
	/// </summary>
	public bool IsStarted { get; private set; }

	/// <summary>
	/// True from the start until the game is over.
	/// </summary>
	public bool IsRunning { get; private set; }

	/// <summary>
	/// When true, collisions cost no life (set from the mode's settings).
	/// </summary>
	public bool IsImmortal { get; set; }

	/// <summary>
	/// Lives left.
	/// </summary>
	public int Lives { get; private set; }

	/// <summary>
	/// Lives at the start.
	/// </summary>
	public int MaxLives
	{
		get { return maxLives; }
	}

	private void Awake()
	{
		Lives = maxLives;
	}

	private void Start()
	{
		StartCoroutine(CountDown());
	}

	/// <summary>
	/// Waits for the level's settings, so listeners that subscribe once they are loaded hear the
	/// whole countdown.
	/// </summary>
	private IEnumerator CountDown()
	{
		while (!LevelSettingsManager.settingsLoaded)
		{
			yield return null;
		}
		for (int value = countdown; value > 0; value--)
		{
			OnCountDownChange(value);
			yield return new WaitForSeconds(1f);
		}
		OnCountDownChange(0);
		IsStarted = true;
		IsRunning = true;
		Message.Instance.DisplayMessage("GO!");
		if (GameStarted != null)
		{
			GameStarted();
		}
	}

	private void Update()
	{
		if (!IsRunning)
		{
			return;
		}
		points += Time.deltaTime * UserCar.Instance.CurrentSpeed * pointMultiplier;

		speedIncreaseTimer += Time.deltaTime;
		if (speedIncreaseTimer >= speedIncreaseInterval)
		{
			speedIncreaseTimer -= speedIncreaseInterval;
			UserCar.Instance.BaseMaxSpeed += speedIncrease;
			Message.Instance.DisplayMessage("SPEED UP!");
		}

		if (!multiSpawnReached && Points >= multiSpawnThreshold)
		{
			multiSpawnReached = true;
			if (LevelStateChange != null)
			{
				LevelStateChange(LevelState.START);
			}
		}
	}

	/// <summary>
	/// Takes damage from the lives unless immortal or the game is over; at no lives the game ends,
	/// or the car respawns in a respawn mode.
	/// </summary>
	public void DecreaseLife(int damage)
	{
		if (IsImmortal || !IsRunning || Lives <= 0)
		{
			return;
		}
		Lives = Mathf.Max(Lives - damage, 0);
		OnLifeChange();
		if (Lives > 0)
		{
			return;
		}
		if (respawn)
		{
			if (GameRestart != null)
			{
				GameRestart();
			}
		}
		else
		{
			EndGame();
		}
	}

	/// <summary>
	/// Gives back all lives.
	/// </summary>
	public void ResetLives()
	{
		Lives = maxLives;
		OnLifeChange();
	}

	/// <summary>
	/// The leaderboard of the mode the menu started (PlayerPrefs "ModePlayed", saved by LoadLevel:
	/// 1 Normal, 2 Fun, 3 Baby, 4 Kids); Normal when none was saved.
	/// </summary>
	public string GetLeaderboardName()
	{
		switch (PlayerPrefs.GetInt("ModePlayed", 1))
		{
			case 2:
				return PrefNames.leaderboardID_Fun.ToString();
			case 3:
				return PrefNames.leaderboardID_Baby.ToString();
			case 4:
				return PrefNames.leaderboardID_Kids.ToString();
			default:
				return PrefNames.leaderboardID_Normal.ToString();
		}
	}

	/// <summary>
	/// Stops the points, keeps the better score under the leaderboard name, raises GameOver and
	/// reports the score.
	/// </summary>
	private void EndGame()
	{
		IsRunning = false;
		string leaderboard = GetLeaderboardName();
		if (Points > PlayerPrefs.GetInt(leaderboard))
		{
			PlayerPrefs.SetInt(leaderboard, Points);
		}
		Logger.Log("Game over with " + Points + " points on " + leaderboard);
		if (GameOver != null)
		{
			GameOver();
		}
		PluginManager.ReportScore(Points, leaderboard);
	}

	private void OnCountDownChange(int value)
	{
		Logger.Log("Countdown " + value);
		if (CountDownChange != null)
		{
			CountDownChange(value);
		}
	}

	private void OnLifeChange()
	{
		if (LifeChange != null)
		{
			LifeChange(Lives);
		}
	}
}
