/*
 * Fronts in-app purchases: game keys map to store product ids through PluginManager's local
 * parameters, bought state is read from PlayerPrefs under a hashed key, and store failure and
 * restore callbacks become events. purchaseInProgress and restoreInProgress decide whether pausing
 * the app raises FalseBackFromBackground, and the callbacks clear them.
 */
using UnityEngine;


public class StoreKitProvider : MonoBehaviour
{
	public event AdActionString PurchaseSucesfullEvent;
	public event AdActionString PurchaseFailEvent;
	public event AdAction RestoreInappsSuccessfullEvent;
	public event AdAction RestoreInappsFailEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction InitInappsSuccessfullEvent;
	
	bool purchaseInProgress;
	bool restoreInProgress;
	
	void OnInitInappsSuccessfull()
	{
		if (InitInappsSuccessfullEvent != null)
			InitInappsSuccessfullEvent();	
	}

	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
			FalseBackFromBackgroundEvent();	
	}
	
	protected void OnPurchaseSucesfull(string key)
	{
		if (PurchaseSucesfullEvent != null)
			PurchaseSucesfullEvent(key);			
	}
	
	protected void OnPurchaseFail(string key)
	{
		if (PurchaseFailEvent != null)
			PurchaseFailEvent(key);			
	}
	
	protected void OnRestoreInappsSuccesssfull()
	{
		if(RestoreInappsSuccessfullEvent != null)
			RestoreInappsSuccessfullEvent();
		
	}
	
	protected void OnRestoreInappsFail()
	{
		if(RestoreInappsFailEvent != null)
			RestoreInappsFailEvent();
		
	}

	#region callback meth
	/// <summary>
	/// Maps the product id back to its game key for the event; an id with no key raises
	/// PurchaseFailEvent with an empty string.
	/// </summary>
	void PurchaseFail(string inapp)
	{		
		purchaseInProgress = false;
		string key;
		if(TryGetInappKey(inapp, out key))
		{
			OnPurchaseFail(key);
		}
		else
		{
			OnPurchaseFail(string.Empty);
		}
		
	}
	
	void RestoreFail(string info)
	{
		restoreInProgress = false;
		OnRestoreInappsFail();
	}
	
	void RestoreSuccessfull()
	{
		restoreInProgress = false;
		OnRestoreInappsSuccesssfull();
	}



	#endregion
	#region BaseMonoBehaviour implementation
	public void Initialize(Transform parent)
	{	
		if (parent != null)
			this.transform.parent = parent;
		
		purchaseInProgress = false;
	}

	public void Initialize()
	{
		Initialize(null);
	}
	
	#region
	
	public void InitInapps(string[] keys)
	{
		// Resolves every key to a product id in order, stopping at the first key that has no local
		// parameter.
		string[] inapps = new string[keys.Length];
		for (int i = 0; i != keys.Length; i++)
		{			
			string inapp;
			if (!TryGetInapp(keys[i], out inapp))
			{

				return;
			}
			inapps[i] = inapp;
		}	
	}

	public void BuyInapp(string key)
	{
		string inapp;
		if (TryGetInapp(key, out inapp))
		{
		}		
	}
	
	/// <summary>
	/// Lets check if inapp is bought or not
	/// </summary>
	/// <returns>
	/// The inapp bought.
	/// </returns>
	/// <param name='key'>
	/// The inapp key.
	/// </param>
	public bool IsInappBought(string key)
	{
		// The key is hashed with FastHash before the lookup; any stored value above 0 counts as
		// bought, and a missing entry reads as 0.
		return 0 < PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0);
	}

	public void RestoreInapps()
	{
	}

	/// <summary>
	/// This mehod gets inapp from plugin manager by key.
	/// </summary>
	/// <returns>
	/// The inapp.
	/// </returns>
	/// <param name='key'>
	/// The inapp key.
	/// </param>
	bool TryGetInapp(string key, out string inapp)
	{
		inapp = PluginManager.GetLocalParameter(key);
		// A null parameter means the key is missing from the local parameters; that case is logged
		// and reported as false.
		if (inapp == null)
		{
			Logger.Log("Plugin Manager dont have inapp with key=" + key + " in file with local parameters, please add this tag to local parameters file");
			return false;
		}
		return true;
	}
	
	bool TryGetInappKey(string inapp, out string key)
	{
		key = PluginManager.GetLocalParameterKey(inapp);
		if (key == null)
		{
			Logger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
			return false;
		}
		return true;
	}
	
	public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		priceSymbol = string.Empty;
		// Both the price and the symbol come back empty, whatever the key.
		return string.Empty;
	}
	
	public void DisplayAppInStore(string appId)
	{
	}
	

	/// <summary>
	/// Raises the application pause event.	
	/// </summary>
	/// <param name='pause'>
	/// If set to <c>true</c> pause.
	/// </param>
	void OnApplicationPause(bool pause)
	{
		// Only the move to the background is checked, not the return; the event fires only while a
		// purchase or restore is in progress.
		if(pause)
		{
			if(purchaseInProgress || restoreInProgress)
			{
				OnFalseBackFromBackground();
			}
		}
		
	}
	
	#endregion
	#endregion
}
