/*
 * Fills the ElementsBar on this object with the level's remaining-lives fraction, or pins it at 1
 * when immortal, once level settings have loaded.
 */
using UnityEngine;
 

public class HitPoints : MonoBehaviour {
    private ElementsBar bar;

	// Use this for initialization
    private void Start()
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

    private void Init()
    {
        // Unsubscribing first makes a deferred Init run only once.
        LevelSettingsManager.SettingsLoaded -= Init;
        if (LevelManager.Instance.IsImmortal)
        {
            this.bar = GetComponent<ElementsBar>();
            this.bar.Value = 1;
        }
        else
        {
            this.bar = GetComponent<ElementsBar>();
            LevelManager.Instance.LifeChange += HandleLevelManagerInstanceLifeChange;
        }
    }

    private void HandleLevelManagerInstanceLifeChange (int lives)
    {
        // The float cast avoids integer division, so 2 of 4 lives gives 0.5 rather than 0.
        bar.Value = (float)LevelManager.Instance.Lives / LevelManager.Instance.MaxLives;
    }
}
