/*
 * Connects the game's in-app purchase calls to the GoogleIAB plugin and reports results as events
 * keyed by the game's own inapp keys. Initialize starts the plugin with a public key and
 * subscribes to purchase and inventory callbacks; InitInapps then maps keys to product ids and
 * queries the inventory. Product ids and keys are translated in both directions through
 * PluginManager local parameters. A successful purchase stores a flag in PlayerPrefs under a hash
 * of the key, which IsInappBought reads back. Inventory results replay owned purchases through the
 * same success path.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidIABProvider : MonoBehaviour
{
    #region Event Handling

    public event AdActionString PurchaseSucesfullEvent;

    public event AdActionString PurchaseFailEvent;

    public event AdAction RestoreInappsSuccessfullEvent;

    public event AdAction RestoreInappsFailEvent;

    public event AdAction FalseBackFromBackgroundEvent;

    public event AdAction InitInappsSuccessfullEvent;

    void OnInitInappsSuccessfull()
    {
        if (InitInappsSuccessfullEvent != null) InitInappsSuccessfullEvent();
    }

    void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
    }

    protected void OnPurchaseSucesfull(string key)
    {
        if (PurchaseSucesfullEvent != null) PurchaseSucesfullEvent(key);
    }

    protected void OnPurchaseFail(string key)
    {
        if (PurchaseFailEvent != null) PurchaseFailEvent(key);
    }

    protected void OnRestoreInappsSuccesssfull()
    {
        if (RestoreInappsSuccessfullEvent != null) RestoreInappsSuccessfullEvent();
    }

    protected void OnRestoreInappsFail()
    {
        if (RestoreInappsFailEvent != null) RestoreInappsFailEvent();
    }

    #endregion

    #region GOOGLE_IAB_Manager functions
    /// <summary>
    /// Set while a purchase or restore waits for its callback; OnApplicationPause reads both flags.
    /// </summary>
    bool purchaseInProgress = false;
    bool restoreInProgress = false;
    /// <summary>
    /// Clears the purchase flag, stores 1 under the hashed key and raises the success event with
    /// that key. A product id that has no local key raises success with an empty string and stores
    /// nothing.
    /// </summary>
    void PurchaseSuccessfull(GooglePurchase purchase)
    {
        purchaseInProgress = false;
        string key = "";
        if (TryGetInappKey(purchase.productId, out key))
        {
            PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
            OnPurchaseSucesfull(key);
        }
        else
        {
            OnPurchaseSucesfull(string.Empty);
        }
    }

    private void RecivedProductList(List<GooglePurchase> googlePurchases, List<GoogleSkuInfo> googleProducts)
    {
        Logger.Log("RecivedProductList");
        // Rebuilt on every inventory result, so prices reflect only the latest query, and products
        // whose id has no local key are skipped. Two products that map to the same key would make
        // Dictionary.Add throw.
        products = new Dictionary<string, GoogleSkuInfo>();
        for (int i = 0; i < googleProducts.Count; i++)
        {
            string key;
            if (TryGetInappKey(googleProducts[i].productId, out key))
            {
                Logger.Log("RecivedProductList productIdentifier=" + googleProducts[i].productId);
                Logger.Log("RecivedProductList title=" + googleProducts[i].title);
                products.Add(key, googleProducts[i]);
            }
        }

        // Each owned purchase goes through PurchaseSuccessfull, so its PlayerPrefs flag is written
        // again and PurchaseSucesfullEvent fires once per owned item before
        // InitInappsSuccessfullEvent.
        for (int i = 0; i < googlePurchases.Count; i++)
        {
			Logger.Log("BOUGHT INAPP: " + googlePurchases[i].productId);
			PurchaseSuccessfull(googlePurchases[i]);
		}

        OnInitInappsSuccessfull();
    }

    /// <summary>
    /// After reporting the failure, it queries the inventory again through RestoreInapps, whose
    /// result returns through RecivedProductList.
    /// </summary>
    void PurchaseFail(string inapp)
    {
        purchaseInProgress = false;
        string key = "";
        if (TryGetInappKey(inapp, out key))
        {
            OnPurchaseFail(key);
        }
        else
        {
            OnPurchaseFail(string.Empty);
        }
        RestoreInapps();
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

    #region Initialization

    public void Initialize(Transform parent, string[] ids)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        // ids[0] is the public key passed to GoogleIAB.init; an empty ids array throws here.
        string publicKey = ids[0];

        purchaseInProgress = false;
        GoogleIAB.init(publicKey);
        GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfull;
        GoogleIABManager.purchaseFailedEvent += PurchaseFail;
        GoogleIABManager.queryInventorySucceededEvent += RecivedProductList;

        if (Logger.DEBUG) GoogleIAB.enableLogging(true);
        else GoogleIAB.enableLogging(false);
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    #endregion

    #region Inapps

    private string[] inapps;

    /// <summary>
    /// Resolves every key to a product id before querying. The first unknown key returns early with
    /// no query, leaving inapps partly filled and products unset.
    /// </summary>
    public void InitInapps(string[] keys)
    {
        inapps = new string[keys.Length];
        for (int i = 0; i != keys.Length; i++)
        {
            string inapp;
            if (!TryGetInapp(keys[i], out inapp))
            {
                return;
            }

            inapps[i] = inapp;
        }
        GoogleIAB.queryInventory(inapps);
    }

    /// <summary>
    /// Does nothing for a key with no local parameter. Otherwise the result arrives later through
    /// PurchaseSuccessfull or PurchaseFail.
    /// </summary>
    public void BuyInapp(string key)
    {
        string inapp;
        if (TryGetInapp(key, out inapp))
        {
            Logger.Log("ANDROID BuyInapp");
            purchaseInProgress = true;
			GoogleIAB.purchaseProduct(inapp);
		}
	}

	/// <summary>
	/// Reads only the local PlayerPrefs flag written on success, with 0 as the default; the store
	/// is not asked.
	/// </summary>
	public bool IsInappBought(string key)
	{
		Logger.Log ("ANDROID IsInappBought");


		if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0)>0)
		{
			return true;
		}
		return false;
	}

	public void RestoreInapps()
	{
		Logger.Log("PROBABLY NOT IMPLEMENTED ON ANDROID: RestoreInapps");
		GoogleIAB.queryInventory(inapps);
	}


	bool TryGetInapp(string key, out string inapp)
	{
		inapp = PluginManager.GetLocalParameter(key);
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

	Dictionary<string, GoogleSkuInfo> products;
	
	/// <summary>
	/// Returns "0" with an empty symbol when no inventory has arrived or the key was never mapped.
	/// Otherwise it returns the plugin's price string whatever getFormattedPrice is, and
	/// priceSymbol stays empty.
	/// </summary>
	public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		priceSymbol = "";
		if (products == null || !products.ContainsKey(key))
		{
			return "0";
		}
		
		priceSymbol = "";
		if (getFormattedPrice)
		
			return products[key].price;
		
		return products[key].price;
	}

    /// <summary>
    /// Raises FalseBackFromBackgroundEvent when the app pauses while a purchase or restore is
    /// pending.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (purchaseInProgress || restoreInProgress)
            {
                OnFalseBackFromBackground();
            }
        }
    }
    
    #endregion
}
