/*
 * Draws an immediate-mode test panel of buttons, each calling one PluginManager feature (ads,
 * banners, popups, prompts, purchases, leaderboards, mail, store), and logs the callbacks
 * PluginManager raises. Nothing is subscribed until the "Start Plugin Manager" button is pressed,
 * which hooks the logging handlers plus two anonymous handlers that flip touchesEnable. That flag
 * is the only state shared between callbacks and drawing: while it is false, OnGUI draws just a
 * single HideBubbles button.
 */
using UnityEngine;
using System.Collections.Generic;

public class PluginManagerTestScript : MonoBehaviour {

	/// <summary>
	/// Starts true so the full panel shows; only DisableAllTouchesEvent clears it and
	/// EnableAllTouchesEvent sets it back.
	/// </summary>
	private bool touchesEnable = true;
	/// <summary>
	/// Edited through the text field in OnGUI and passed verbatim to BuyInapp.
	/// </summary>
	private string inAppName = "inApp name";
	private string hashText = string.Empty;
	private string hashFinal = string.Empty;

	
    /// <summary>
    /// Hooked to the purchase events by the start button; both purchase handlers only log.
    /// </summary>
    void InappSuccess(string inapp)
	{
		Debug.Log("Inapp " + inapp + " bought with success");
	}

    void InappFail(string inapp)
    {
        Debug.Log("Inapp " + inapp + " bought with failier");
    }

	void AlertClick (string button)
	{
		Debug.Log ("KLIK ALERTTO " +button);
	}
	
	void PromptFinished (string placeHolder)
	{
		Debug.Log ("Propmt:" + placeHolder);
	}
	
	/// <summary>
	/// Overload for two-field prompts; each event's delegate type decides which PromptFinished
	/// overload its subscription binds to.
	/// </summary>
	void PromptFinished (string placeHolder1, string placeHolder2)
	{
		Debug.Log ("Propmt:" + placeHolder1 + " & " + placeHolder2);
	}
	
	void PromptCancell ()
	{
		Debug.Log ("Propmt CANCELL");
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PluginManagerIsReady ()
	{
		Debug.Log ("PLUGIN MANAGER IS READY");
	}

	/// <summary>
	/// Each return from background requests an ad with the background variant, for as long as this
	/// handler is subscribed.
	/// </summary>
	void BackFromBackground ()
	{
		Logger.Log ("BACK FROM BACKGROUND");
		PluginManager.ShowAdWithVariant (AdVariant.background);
	}


	void OnGUI ()
	{
		// While touches are disabled, only one HideBubbles button is drawn in the top-left cell,
		// and the early return skips the rest of the panel.
		if (!touchesEnable) {
			if (GUI.Button (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 0.2f, Screen.height * 0.1f), "HideBubbles")) {
			
				PluginManager.HideInteractiveAd ();
			}
			return;	
		}
		// Buttons sit on a grid of cells 20% of the screen wide and 10% high; for example, column
		// 0.4, row 0.3 on a 1000x800 screen is the rect (400, 240, 200, 80).
		if (GUI.Button (new Rect (0, 0, Screen.width * 0.2f, Screen.height * 0.1f), "Start\nPlugin Manager")) {
			// The null check only logs; the subscriptions below run either way.
			if (PluginManager.Instance == null) {
				Debug.Log ("PLUGIN MANAGER IS NULL");
			} else {
				Debug.Log ("PLUGIN MANAGER IS ON SCENE");
			}
			// Each press adds every handler again, so after two presses each callback logs twice.
			PluginManager.PluginManagerIsReadyEvent += PluginManagerIsReady;
			PluginManager.PurchaseInappFailEvent += InappFail;
			PluginManager.PurchaseInappSucesfullEvent += InappSuccess;
			PluginManager.BackFromBackgroundEvent += BackFromBackground;
			PluginManager.PopupButtonClickEvent += AlertClick;
			PluginManager.PromptWithOneFieldFinishedEvent += PromptFinished;
			PluginManager.PromptWithTwoFieldFinishedEvent += PromptFinished;
			PluginManager.PromptCancelledEvent += PromptCancell;
			// No reference to these anonymous delegates is kept, so these two cannot be
			// unsubscribed later.
			PluginManager.EnableAllTouchesEvent += delegate {
				touchesEnable = true;
			};
			PluginManager.DisableAllTouchesEvent += delegate {
				touchesEnable = false;
			};
			
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.2f, 0, Screen.width * 0.2f, Screen.height * 0.1f), "Empty Scene")) {
			Application.LoadLevel ("EmptyScene");	
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.4f, 0, Screen.width * 0.2f, Screen.height * 0.1f), "ShowAd")) {
			PluginManager.ShowAdIfPossible ();
		}
		
		
		// Calls the same method as the ShowAd button; only its grid position differs.
		if (GUI.Button (new Rect (Screen.width * 0, Screen.height * 0.1f, Screen.width * 0.2f, Screen.height * 0.1f), "FullScreen")) {
		
	
	
			PluginManager.ShowAdIfPossible ();
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.2f, Screen.height * 0.1f), "background")) {
				// Passes a raw string rather than an AdVariant value, with casing that differs
				// from AdVariant.background.
				PluginManager.ShowAdWithVariant ("BACKground");
		}
		if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.1f, Screen.width * 0.2f, Screen.height * 0.1f), "main_menu")) {
			PluginManager.ShowAdWithVariant (AdVariant.main_menu);
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.1f, Screen.width * 0.2f, Screen.height * 0.1f), "Anything")) {
			PluginManager.ShowAdWithVariant ("anything");
		}
				
		if (GUI.Button (new Rect (Screen.width * 0, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "Show Banner UP")) {
			PluginManager.ShowBanner (BannerPosition.up_center);
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "Hide Banner")) {
			PluginManager.HideBanner ();
		}
		if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "Block all ads")) {
			PluginManager.BlockAllAds ();
		}
		if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "Unlock all ads")) {
			PluginManager.UnlockAllAds ();
		}
		
		if (GUI.Button (new Rect (Screen.width * 0, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Show Banner Bottom")) {
			PluginManager.ShowBanner (BannerPosition.bottom_center);
		}
		
		
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Show TEST Banner Bottom")) {
			PluginManager.ShowBannerWithVariant ("TEST", BannerPosition.bottom_center);
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Prompt 2")) {
			PluginManager.ShowPrompt ("Moj Prompot", "moja prompta", "placeholdero", "drugie placeholdero",true);
		}

		// GUI.TextField returns the edited text each frame; assigning it back is what keeps the
		// typed characters.
		inAppName = GUI.TextField (new Rect (Screen.width * 0.6f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), inAppName);
		if (GUI.Button (new Rect (Screen.width * 0.8f, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Buy Test Inapp")) {
			PluginManager.BuyInapp (inAppName);
		}


        if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "Clear Prefs"))
        {
            // Deletes every PlayerPrefs key, including the tuning keys SettingsLoader reads, which
            // then fall back to their defaults the next time it runs.
            PlayerPrefs.DeleteAll();
        }
		if (GUI.Button (new Rect (Screen.width * 0, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "MORe GAMES")) {
			PluginManager.ShowMoreGames ();
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Alert")) {
			PluginManager.ShowPopup ("Moj alert", "moja message", new string[] {
				"Yo",
				"Not YO"
			});
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Prompt")) {
			PluginManager.ShowPrompt ("Moj Prompot", "moja prompta", "placeholdero", true);
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Leaderboards")) {
			PluginManager.ShowLeaderboards (LeaderboardTimeScope.all);
		}
		
		if (GUI.Button (new Rect (Screen.width * 0.8f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Achievements")) {
			PluginManager.ShowAchievements ();
		}


        if (GUI.Button(new Rect(Screen.width * 0, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.1f), "Get WorldRank"))
        {
            PluginManager.GetWorldRank("leaderboardID_Normal");
        }


        if (GUI.Button(new Rect(Screen.width * 0, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "ShowBubbles"))
        {

            PluginManager.ShowInteractiveAd();

        }
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "HideBubbles")) {

			PluginManager.HideInteractiveAd ();

		}
		// Needs an IOSEtceteraProvider in the scene; if none is found, the cast yields null and
		// the call throws NullReferenceException.
		if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "UpdatePopup")) {
            ((IOSEtceteraProvider)GameObject.FindObjectOfType(typeof(IOSEtceteraProvider))).ShowUpdatePopup("1.0", "bug fix");

		}
		if (GUI.Button (new Rect (Screen.width * 0.8f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "AidemPrompt")) {
			PluginManager.ShowAidemPrompt();
		}
		
		if (GUI.Button (new Rect (Screen.width * 0, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "ShowMailComposer")) {
			// A false result from ShowMailComposer is only logged; the second button sends a body
			// containing markup tags and passes true as the last flag.
			if (!PluginManager.ShowMailComposer ("test@mail.example", "Temato", "teskst zmailem", false)) {
				
				Debug.Log ("MAIL IS NOT AVAILEABLE");
			}
		}
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "ShowMailComposer With cos tam")) {
			if (!PluginManager.ShowMailComposer ("test@mail.example", "Temato", "I <b>really</b> like this game!", true)) {
				
				Debug.Log ("MAIL IS NOT AVAILEABLE");
			}
		}

        if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "Open itunes link"))
        {
            // GetAppLink is called twice, once for the log and once for OpenURL.
            Logger.Log ("Link=" + PluginManager.GetAppLink ());
            Application.OpenURL (PluginManager.GetAppLink ());
        }
		if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "Display Appstore")) {
			PluginManager.DisplayAppInStore ("YOUR_APP_STORE_ID");
		}

    }

	/// <summary>
	/// Not hooked to any event in this class; it only logs.
	/// </summary>
	public void GetXmlFails ()
    {
		Debug.Log ("XML GET FAIL");
	}

	public void GetXmlParams (Dictionary<string, string> xmlParams)
    {
		// Logs each pair in the dictionary's enumeration order; a null value gets an extra line
		// first and is then printed as empty by the concatenation.
		foreach (string key in xmlParams.Keys) {
			if (xmlParams [key] == null)  {
				Debug.Log (key + " have null value");
			}
			Debug.Log ("xmlParam : " + key + " : " + xmlParams [key]);
		}
	}
}
