using System;
using UnityEngine;

/// <summary>
/// Puts the settings of the mode being played in place (the weapon's infinite flag and bullet
/// limit, immortality, respawn, the car's boost speed), then raises SettingsLoaded once.
/// </summary>
public class LevelSettingsManager : MonoBehaviour
{
	/// <summary>
	/// The settings of one mode, picked by its leaderboard name.
	/// </summary>
	[Serializable]
	public class ModeSettings
	{
		/// <summary>
		/// The mode's leaderboard (LevelManager.GetLeaderboardName).
		/// </summary>
		public PrefNames leaderboard;
		/// <summary>
		/// Shooting never uses up bullets.
		/// </summary>
		public bool infiniteBullets;
		/// <summary>
		/// Bullets at the start.
		/// </summary>
		public int bulletLimit;
		/// <summary>
		/// Collisions cost no life.
		/// </summary>
		public bool immortal;
		/// <summary>
		/// The car respawns when the lives run out, instead of the game ending.
		/// </summary>
		public bool respawn;
		/// <summary>
		/// The car's boost speed (the speed bar's full scale).
		/// </summary>
		public float maxBoostSpeed;
	}

	/// <summary>
	/// True once the current level's settings are in place.
	/// </summary>
	public static bool settingsLoaded;

	/// <summary>
	/// Raised once, after settingsLoaded is set.
	/// </summary>
	public static event Action SettingsLoaded;

	/// <summary>
	/// One entry per mode; the first is used when no entry matches.
	/// </summary>
	public ModeSettings[] modes;

	private void Awake()
	{
		// Static, so what the previous level left must not count for this one; the manager is made
		// before the scripts that subscribe in their own Awake.
		settingsLoaded = false;
		SettingsLoaded = null;
	}

	private void Start()
	{
		string leaderboard = LevelManager.Instance.GetLeaderboardName();
		ModeSettings settings = modes[0];
		foreach (ModeSettings mode in modes)
		{
			if (mode.leaderboard.ToString() == leaderboard)
			{
				settings = mode;
			}
		}
		Weapon.Instance.InfiniteBullets = settings.infiniteBullets;
		Weapon.Instance.BulletLimit = settings.bulletLimit;
		LevelManager.Instance.IsImmortal = settings.immortal;
		LevelManager.Instance.respawn = settings.respawn;
		UserCar.Instance.MaxBoostSpeed = settings.maxBoostSpeed;
		Logger.Log("Level settings loaded for " + leaderboard);

		settingsLoaded = true;
		if (SettingsLoaded != null)
		{
			SettingsLoaded();
		}
	}

	private void OnDestroy()
	{
		// Listeners of a level being unloaded must not be called for the next one.
		settingsLoaded = false;
		SettingsLoaded = null;
	}
}
