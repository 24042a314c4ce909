/*
 * Maps shop item names to in-app product IDs: IsItemBought treats "Normal" as always owned, asks
 * PluginManager about "Baby", "Fun", "Kids" and "Delux", and returns false for any other name,
 * while AskForPurchuase starts a purchase for the same four names. The IDs must match those
 * registered in PluginManagerInappsInitialization.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {

	private static ShopManager instance;
	
	/// <summary>
	/// Found by type on first access and cached, and returns null while no ShopManager is in the
	/// scene.
	/// </summary>
	public static ShopManager Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType (typeof(ShopManager)) as ShopManager;
			
			return instance;
		}
	}

	private static Dictionary<string,int> bs;

	public bool IsItemBought(string itemName){
		Logger.Log("IsItemBought: "+itemName);
		// Comparisons are exact and case-sensitive, so "baby" or "Deluxe" fall through to false.
		if(itemName=="Normal") return true;
		if(itemName=="Baby") {
			if(PluginManager.IsInappBought("inapp_BabyMode")){
				Logger.Log("Baby Return true");
				return true;
			}
			Logger.Log("Baby Return false");
			return false;

		}
		if(itemName=="Fun"){
			if(PluginManager.IsInappBought("inapp_FunMode")){
				Logger.Log("Fun Return true");
				return true;
			}
			Logger.Log("Fun Return false");
			return false;

		}
		if(itemName=="Kids"){
			bool tmpBought = PluginManager.IsInappBought("inapp_KidsMode");
			Logger.Log("azy tmpBought: "+tmpBought);
			if(PluginManager.IsInappBought("inapp_KidsMode")){
				Logger.Log("Kids Return true");
				return true;
			}
			Logger.Log("Kids Return false");
			return false;

		}
		if(itemName=="Delux"){
			if(PluginManager.IsInappBought("inapp_DeluxeMode")){
				Logger.Log("Delux Return true");
				return true;
			}
			Logger.Log("Delux Return false");
			return false;
		}
		return false;

	}

    public void AskForPurchuase(string itemName)
    {
		// Unmatched names, including "Normal", start no purchase.
		switch(itemName)
		{
		case "Baby":
			PluginManager.BuyInapp("inapp_BabyMode");
			break;
		case "Fun":
			PluginManager.BuyInapp("inapp_FunMode");
			break;
		case "Kids":
			PluginManager.BuyInapp("inapp_KidsMode");
			break;
		case "Delux":
			PluginManager.BuyInapp("inapp_DeluxeMode");
			break;
		}

	}
	
	private void HandleEtceteraManageralertButtonClicked(string obj) {

		if(obj=="Yes")
		{
				
		}
		else if(obj == "No")
		{

	    }
    }

		
}
