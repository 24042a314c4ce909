/*
 * Fades in a set of sprites and font labels, with a help panel, timed by the level countdown.
 * Awake checks a PlayerPrefs flag that OnDestroy sets, so with firstTimeOnly the effect runs only
 * until this object is first destroyed. Once settings load, it follows countdown changes: the
 * activation value starts a one-second alpha flash that ends on color, and the disable value hides
 * the help panel. With a negative disable value, the panel instead hides on a button press, or
 * right after the flash when no button is set.
 */
using UnityEngine;
using System.Collections;

public class FlashSprites : MonoBehaviour 
{
	public Color color = Color.white;
	public Color start = new Color(1,1,1,0);
	public exSprite[] sprites;
	public exSpriteFont[] fonts;
	public GameObject helpInfo;
	public int countdownActivationValue;
	public bool firstTimeOnly = true;
	public int countdownDisableValue = -1;
	string prefName = "firstTimeStartPlayerPref";
	public Button button;

	void  Awake() 
	{
		if(PlayerPrefs.GetInt(prefName) == 0 || !firstTimeOnly)
		{
			if(!LevelSettingsManager.settingsLoaded)
			{
				LevelSettingsManager.SettingsLoaded += SettingsLoaded;
			}
			else
			{
				SettingsLoaded();
			}
			ApplyColor(start);
		}
		else
		{
			helpInfo.gameObject.SetActiveRecursively(false);
		}
	}

    void OnDestroy()
    {
        PlayerPrefs.SetInt(prefName, 1);
    }

    void SettingsLoaded()
    {
        LevelSettingsManager.SettingsLoaded -= SettingsLoaded;
        LevelManager.Instance.CountDownChange += CountdownChange;
        if (button != null && countdownDisableValue < 0)
        {
            button.ButtonPressed += HandleButtonPressed;
        }
    }

	void CountdownChange(int countdownValue) 
	{
		if(countdownValue == countdownActivationValue)
		{
			StartCoroutine("FlashColor");
		}
		if(countdownValue == countdownDisableValue)
		{
			HandleButtonPressed();
		}
	}

	IEnumerator FlashColor () 
	{
		if(helpInfo != null)
		{
			helpInfo.gameObject.SetActiveRecursively(true);
		}
		Color current = start;
		int destination = 1;
		float time = 1;
		while(time > 0)
		{
			// Alpha eases toward destination at a rate scaled by frame time, starting from the
			// transparent start color.
			current.a = Mathf.Lerp(current.a, destination, Time.deltaTime * 2);
			ApplyColor(current);
			if(Mathf.Abs(1 - current.a) < 0.05f)
			{
				destination = (destination+1)%2;
			}
			time -= Time.deltaTime;
			yield return 0;
		}
		ApplyColor(color);
		
		if(button == null && countdownDisableValue < 0)
		{
			HandleButtonPressed();
		}
	}

	void ApplyColor(Color col) 
	{
		foreach(exSprite sprite in sprites)
		{
			sprite.color = col;
		}
		foreach(exSpriteFont font in fonts)
		{
			SetFontColor(font, col);
		}
	}

	void SetFontColor(exSpriteFont font, Color col)
	{
		Color tempTop = font.topColor;
		Color tempOutline = font.outlineColor;
		tempTop.a = col.a;
		tempOutline.a = col.a;
		// Only alpha is taken from col; botColor is set to the top colour as well.
		font.topColor = font.botColor = tempTop;
		font.outlineColor = tempOutline;
		
	}

	void HandleButtonPressed()
	{
		if(helpInfo != null)
		{
			helpInfo.gameObject.SetActiveRecursively(false);
		}
	}
}
