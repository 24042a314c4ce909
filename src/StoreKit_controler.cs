/*
 * Registers four product ids with PluginManager, starts purchases by index into that list, and
 * turns a successful purchase into saved PlayerPrefs unlock flags. The Instance getter runs Init
 * only when it has to create the object. A scene instance therefore keeps its inspector ProductsID
 * and receives no purchase events.
 */
using Random = System.Random;

using System;

using UnityEngine;


public class StoreKit_controler : MonoBehaviour
{
	
	private static StoreKit_controler instance;
	
	public string[] ProductsID;
	
	public static StoreKit_controler Instance
	{
		get
		{
			if (instance == null) {
				instance = FindObjectOfType(typeof(StoreKit_controler)) as StoreKit_controler;
				if (instance == null) {
					GameObject go = new GameObject("StoreKit_controler", typeof (StoreKit_controler));
					instance = go.GetComponent<StoreKit_controler> ();
					instance.Init();
					DontDestroyOnLoad(instance.gameObject);
				}
			}
			
			return instance;
		}
	}
	
	public void Init()
	{
		// This order sets the indices used by BuyInApp: 0 fun, 1 kids, 2 baby, 3 deluxe.
		ProductsID = new string[]{"inapp_FunMode","inapp_KidsMode","inapp_BabyMode","inapp_DeluxeMode"};
		PluginManager.InitInapps(ProductsID);
		PluginManager.PurchaseInappSucesfullEvent+= HandleStoreKitManagerpurchaseSuccessful;
		
		PluginManager.PurchaseInappFailEvent+= HandleStoreKitManagerpurchaseFailed;
		
	}
	
	void Awake () {
		
	}
	
	private void HandleStoreKitManagerpurchaseFailed (string obj)
	{
		Debug.Log("StoreKit: Failed to purchase product");
	}
	
	private void HandleStoreKitManagerpurchaseSuccessful (string product)
	{
		// Set for every successful product, before the id is checked.
		PlayerPrefs.SetInt("NOads",1);
		Debug.Log("----------------HandleStoreKitManagerpurchaseSuccessful----------------: "+product);
		
		
		
		if (product == ProductsID[0])
		{
			PlayerPrefs.SetInt("BuyFunMode",1);
		}
		
		if (product == ProductsID[1])
		{
			PlayerPrefs.SetInt("BuyKidsMode",1);
		}
		
		if (product == ProductsID[2])
		{
			PlayerPrefs.SetInt("BuyBabyMode",1);
		}

		// Deluxe also unlocks the other three modes, then refreshes the deluxe label if a
		// ChangeTextForDeluxe exists. That getter logs an error and returns null when none is
		// found.
		if (product == ProductsID[3])
		{
			PlayerPrefs.SetInt("BuyDeluxeMode",1);


			PlayerPrefs.SetInt("BuyBabyMode",1);
			PlayerPrefs.SetInt("BuyKidsMode",1);
			PlayerPrefs.SetInt("BuyFunMode",1);


			//uzywane podczas kupionej licazki do free game
			if(ChangeTextForDeluxe.Instance != null)
			ChangeTextForDeluxe.Instance.ChangeText();
		} 
	}
	private void HandleStoreKitManagerproductListRequestFailed (string obj)
	{
	}
	
	public void BuyInApp(int num)
	{
		// A num outside 0 to 3 throws IndexOutOfRangeException before any purchase is requested.
		PluginManager.BuyInapp(ProductsID[num]);
		Debug.Log("------------ kupiony: "+ProductsID[num]);
	}
	
	public void FindProductID()
	{

	}
	



}
