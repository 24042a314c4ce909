using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The car's gun: each press of the fire button sends one of the pooled child bullets up the road,
/// uses a bullet unless bullets are infinite, and reloads for reloadTime before the next shot.
/// </summary>
public class Weapon : MonoBehaviour
{
	private static Weapon instance;

	/// <summary>
	/// The scene's weapon, found on first use.
	/// </summary>
	public static Weapon Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(Weapon)) as Weapon;
			}
			return instance;
		}
	}

	/// <summary>
	/// Raised whenever BulletLimit is set.
	/// </summary>
	public event Action BulletCountChanged;

	/// <summary>
	/// Raised with the reload time when a reload starts.
	/// </summary>
	public event Action<float> WeaponReloadStart;

	/// <summary>
	/// Bullets an ammo powerup adds.
	/// </summary>
	public int powerupBonus = 5;

	/// <summary>
	/// Speed of a bullet up the road.
	/// </summary>
	public float bulletSpeed = 150f;

	/// <summary>
	/// Seconds after a shot before the next one.
	/// </summary>
	public float reloadTime = 0.5f;

	/// <summary>
	/// The button that fires.
	/// </summary>
	public Button fireButton;

	private int bulletLimit;
	private bool isReloading;
	private Bullet[] bullets;

	/// <summary>
	/// Shots do not use up bullets (set from the mode's settings).
	/// </summary>
	public bool InfiniteBullets { get; set; }

	/// <summary>
	/// Bullets left.
	/// </summary>
	public int BulletLimit
	{
		get { return bulletLimit; }
		set
		{
			bulletLimit = value;
			if (BulletCountChanged != null)
			{
				BulletCountChanged();
			}
		}
	}

	private void Start()
	{
		bullets = GetComponentsInChildren<Bullet>();
		foreach (Bullet bullet in bullets)
		{
			bullet.gameObject.SetActiveRecursively(false);
		}
		fireButton.ButtonPressed += Fire;
	}

	private void Fire()
	{
		if (isReloading || !LevelManager.Instance.IsRunning || !UserCar.Instance.IsAlive)
		{
			return;
		}
		if (!InfiniteBullets && BulletLimit <= 0)
		{
			AudioManager.Instance.Play(Sound.ShotDry);
			return;
		}
		Bullet bullet = Array.Find(bullets, b => !b.gameObject.active);
		if (bullet == null)
		{
			return;
		}
		// Leaves from the front of the car.
		bullet.transform.position = UserCar.Instance.transform.position + Vector3.up * UserCar.Instance.Size.y / 2f;
		bullet.currentVelocity = Vector3.up * bulletSpeed;
		bullet.gameObject.SetActiveRecursively(true);
		if (!InfiniteBullets)
		{
			BulletLimit--;
		}
		AudioManager.Instance.Play(Sound.Shot);
		StartCoroutine(Reload());
	}

	private IEnumerator Reload()
	{
		isReloading = true;
		if (WeaponReloadStart != null)
		{
			WeaponReloadStart(reloadTime);
		}
		yield return new WaitForSeconds(reloadTime);
		AudioManager.Instance.Play(Sound.Reload);
		isReloading = false;
	}
}
