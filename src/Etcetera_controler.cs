/*
 * Builds a localized purchase pre-popup for one of four game modes, records the chosen mode in
 * WhichModeIsBuy, and turns the player's button choice into a StoreKit_controler.BuyInApp call.
 * Each *POPUP method reloads the language table first. It then either shows the popup through
 * PluginManager or, when the remote PREPOPUP_ON parameter is not "true", calls the click handler
 * directly as if the buy button had been pressed. The click handler reads WhichModeIsBuy, so the
 * mode must be set before any click arrives.
 */
using Random = System.Random;

using System;
using UnityEngine;

public class Etcetera_controler : MonoBehaviour
{
	private static Etcetera_controler instance;
	/// <summary>
	/// Popup button labels in display order: CurrLang[1] first, then the buy label CurrLang[0]. The
	/// array is rebuilt on every language check.
	/// </summary>
	private String[] EtceteraButtons ;
	public string[] EN;
	public string[] DE;
	public string[] ES;
	public string[] FR;
	public string[] IT;
	public string[] JA;
	public string[] KO;
	public string[] NL;
	public string[] PT;
	public string[] RU;
	public string[] SV;
	public string[] ZH;
	/// <summary>
	/// Each language array must hold at least ten entries: 0 is the buy label and 1 the other
	/// button, followed by title and message pairs for kids (2,3), baby (4,5), fun (6,7) and deluxe
	/// (8,9).
	/// </summary>
	private  string[] CurrLang;

	public string WhichModeIsBuy;

	public static Etcetera_controler Instance

	{
		get 
		{
			if (instance == null) 
			{
				instance = FindObjectOfType(typeof(Etcetera_controler)) as Etcetera_controler;
				if (instance == null) 
				{
					// Only an instance made from the prefab resource runs Init. An instance
					// already in the scene neither subscribes to popup clicks nor writes AppLang.
					GameObject go = Instantiate(Resources.Load("PluginManager/Etcetera")) as GameObject;
					instance = go.GetComponent<Etcetera_controler>();
					instance.Init();
					DontDestroyOnLoad(instance.gameObject);
				}
			}			
			return instance;
		}
	}
	
	
	private void Init()
	{

		// Stores the SystemLanguage name, e.g. "German", which ChceckCurrentLang compares against
		// its literal list.
		PlayerPrefs.SetString("AppLang",Application.systemLanguage.ToString());
		PluginManager.PopupButtonClickEvent+= HandleEtceteraManageralertButtonClicked;
		
	}
	
	void Awake () 
	{

	}
	
	private void HandleEtceteraManageralertButtonClicked (string buttonTitle)
	{

				
		// Any other title, including the buy label sent on the direct no-popup path, sets
		// DO_NOT_OPEN_REVMOB to 1.
		if((buttonTitle != "Wait") && (buttonTitle != "Update Now") )
		{
			PlayerPrefs.SetInt("DO_NOT_OPEN_REVMOB", 1);
		}

		ChceckCurrentLang();

		//-----------------OBSLUGA PLAYERDUEL
		if(WhichModeIsBuy == "PlayerDuel")
		{
			if(buttonTitle == "YES")
			{
				PlayerPrefs.SetInt("DashboardIsOpen",1);
				PlayerPrefs.SetString("TestPDpushRecived","c");

			}
			else
			{
				//gdy sie cofnie z okienka "Do you want to play with Players ?" to nie mozna wejsc do Dasboardu
				if(PlayerPrefs.GetInt("NOads")== 1)  //nie wlaczam reklamy jak mamy all
				{

				}
				else
				{

				}
			}

			WhichModeIsBuy = string.Empty;
		}
		else
		//-------------------------------OBSLUGA KUPOWANIA
		{
			//jezeli Buy mozemy kupic
			if(buttonTitle == CurrLang[0])
			{
				// The indices follow StoreKit_controler.ProductsID order: fun 0, kids 1, baby 2,
				// deluxe 3. An unknown or empty mode buys nothing, and WhichModeIsBuy is not
				// cleared on this path.
				if(WhichModeIsBuy == "kids")
				{
					Debug.Log("kupuje: " + WhichModeIsBuy);
					StoreKit_controler.Instance.BuyInApp(1);
				}
				else if(WhichModeIsBuy == "baby")
				{
					Debug.Log("kupuje: " + WhichModeIsBuy);
					StoreKit_controler.Instance.BuyInApp(2);
				}
				else if(WhichModeIsBuy == "fun")
				{
					Debug.Log("kupuje: " + WhichModeIsBuy);
					StoreKit_controler.Instance.BuyInApp(0);
				}
				else if(WhichModeIsBuy == "deluxe")
				{
					Debug.Log("kupuje: " + WhichModeIsBuy);
					StoreKit_controler.Instance.BuyInApp(3);
				}
			}
				//jezeli Wait nie mozemy kupic
			else
			{

			}
		}

	}


	void ChceckCurrentLang()
	{
		string Lang = PlayerPrefs.GetString("AppLang","English");

		if(Lang == "English")
		{
			CurrLang = EN;
		}
		else
		if(Lang == "German")
		{
			CurrLang = DE;
		}
		else
		if(Lang == "Spanish")
		{
			CurrLang = ES;
		}
		else
		if(Lang == "French")
		{
			CurrLang = FR;
		}
		else
		if(Lang == "Italian")
		{
			CurrLang = IT;
		}
		else
		if(Lang == "Japanese")
		{
			CurrLang = JA;
		}
		else
		if(Lang == "Korean")
		{
			CurrLang = KO;
		}
		else
		if(Lang == "Dutch")
		{
			CurrLang = NL;
		}
		else
		if(Lang == "Portuguese")
		{
			CurrLang = PT;
		}
		else
		if(Lang == "Russian")
		{
			CurrLang = RU;
		}
		else
		if(Lang == "Swedish")
		{
			CurrLang = SV;
		}
		else
		if(Lang == "Chinese")
		{
			CurrLang = ZH;
		}
		else
		{
			// Any unlisted language falls back to EN, as does a missing AppLang value, which is
			// read as "English".
			CurrLang = EN;
		}

		EtceteraButtons = new String[]{CurrLang[1],CurrLang[0]};


	}


	void ReturnAdds()
	{
		if(PlayerPrefs.GetInt("NOads")== 1)  //nie wlaczam reklamy jak mamy all
		{

		}
		else
		{

		}
	}


	public void KidsPOPUP()
	{
		ChceckCurrentLang();
		WhichModeIsBuy = "kids";

		// Only the exact string "true" shows the popup. Any other value goes straight to the
		// purchase.
		if(PluginManager.GetRemoteParameter("PREPOPUP_ON") == "true")
		{
			PluginManager.ShowPopup(CurrLang[2],CurrLang[3],EtceteraButtons);
		}
		else
		{
			HandleEtceteraManageralertButtonClicked(CurrLang[0]);
		}


	}

	public void BabyPOPUP()
	{
		ChceckCurrentLang();
		WhichModeIsBuy = "baby";

		if(PluginManager.GetRemoteParameter("PREPOPUP_ON") == "true")
		{
			PluginManager.ShowPopup(CurrLang[4],CurrLang[5],EtceteraButtons);
		}
		else
		{
			HandleEtceteraManageralertButtonClicked(CurrLang[0]);
		}

	}

	public void FunPOPUP()
	{
		ChceckCurrentLang();
		WhichModeIsBuy = "fun";
		if(PluginManager.GetRemoteParameter("PREPOPUP_ON") == "true")
		{
			PluginManager.ShowPopup(CurrLang[6],CurrLang[7],EtceteraButtons);
		}
		else
		{
			HandleEtceteraManageralertButtonClicked(CurrLang[0]);
		}

	}

	public void DeluxePOPUP()
	{
		ChceckCurrentLang();
		WhichModeIsBuy = "deluxe";
		if(PluginManager.GetRemoteParameter("PREPOPUP_ON") == "true")
		{
			PluginManager.ShowPopup(CurrLang[8],CurrLang[9],EtceteraButtons);
		}
		else
		{
			HandleEtceteraManageralertButtonClicked(CurrLang[0]);
		}

	}
}
