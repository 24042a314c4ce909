/*
 * Shows the weapon's bullet count in a sprite font label once level settings are loaded. It shows
 * a fixed 9999 for infinite bullets and otherwise refreshes from BulletLimit whenever the weapon
 * reports a change.
 */
using UnityEngine;

public class BulletCount : Label
{
	string message = string.Empty;
	
	void Start()
	{
		if (LevelSettingsManager.settingsLoaded)
        {
            Init();
        }
        else
        {
            LevelSettingsManager.SettingsLoaded += Init;
        }
	}

    void Init()
    {
        // Unsubscribes first, so a later settings load does not run Init a second time.
        LevelSettingsManager.SettingsLoaded -= Init;
        if (Weapon.Instance.InfiniteBullets)
        {
            spriteFont.text = "9999";
        }
        else
        {
            Weapon.Instance.BulletCountChanged += HandleBulletCountChange;
            spriteFont.text = message + Weapon.Instance.BulletLimit;
        }
    }

	void HandleBulletCountChange()
    {
		spriteFont.text = message + Weapon.Instance.BulletLimit;
	}
}
