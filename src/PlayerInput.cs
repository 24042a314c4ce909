using System;
using UnityEngine;

/// <summary>
/// Turns the steering buttons into a steering value every frame: -1 left, 1 right, 0 when none
/// (or both) is held or the game has not started.
/// </summary>
public class PlayerInput : MonoBehaviour
{
	private static PlayerInput instance;

	/// <summary>
	/// The scene's input, found on first use.
	/// </summary>
	public static PlayerInput Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(PlayerInput)) as PlayerInput;
			}
			return instance;
		}
	}

	/// <summary>
	/// Raised every frame with the steering value; positive steers right (+x).
	/// </summary>
	public event Action<float> SteerInputRegistered;

	/// <summary>
	/// Held to steer left.
	/// </summary>
	public GameLockedHoldButton leftButton;

	/// <summary>
	/// Held to steer right.
	/// </summary>
	public GameLockedHoldButton rightButton;

	private void Update()
	{
		float steer = 0;
		// The buttons remember a press made during the countdown; it steers from the start on.
		if (LevelManager.Instance.IsStarted)
		{
			if (rightButton.IsPressed)
			{
				steer += 1;
			}
			if (leftButton.IsPressed)
			{
				steer -= 1;
			}
		}
		if (SteerInputRegistered != null)
		{
			SteerInputRegistered(steer);
		}
	}
}
