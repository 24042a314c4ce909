// Stand-in for the Google in-app billing SDK: the manager that receives the billing answers and raises the SDK's events.
using System;
using System.Collections.Generic;

/// <summary>
/// Raises the billing events. Its native callbacks by name (on the object "GoogleIABManager") are
/// only the failures, purchaseFailed(sku) and queryInventoryFailed(message): nothing but a test's
/// GoogleIAB.GrantForTest makes a purchase succeed.
/// </summary>
public class GoogleIABManager : SdkManager<GoogleIABManager>
{
	/// <summary>
	/// A purchase went through.
	/// </summary>
	public static event Action<GooglePurchase> purchaseSucceededEvent;

	/// <summary>
	/// A purchase failed; the argument is the product's id, as the billing provider reads it.
	/// </summary>
	public static event Action<string> purchaseFailedEvent;

	/// <summary>
	/// The inventory arrived: the owned purchases and the asked products' details.
	/// </summary>
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

	/// <summary>
	/// The inventory could not be read; the argument is the error message.
	/// </summary>
	public static event Action<string> queryInventoryFailedEvent;

	/// <summary>
	/// Native callback: the purchase of this product failed (not paid, or no network).
	/// </summary>
	public void purchaseFailed(string sku)
	{
		SdkStandIn.Log("GoogleIAB", "purchaseFailed(" + sku + ")");
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(sku);
		}
	}

	/// <summary>
	/// Native callback: the inventory could not be read.
	/// </summary>
	public void queryInventoryFailed(string message)
	{
		SdkStandIn.Log("GoogleIAB", "queryInventoryFailed(" + message + ")");
		if (queryInventoryFailedEvent != null)
		{
			queryInventoryFailedEvent(message);
		}
	}

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		SdkStandIn.Log("GoogleIAB", "purchaseSucceeded(" + purchase.productId + ")");
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(purchase);
		}
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		SdkStandIn.Log("GoogleIAB", "queryInventorySucceeded(" + purchases.Count + " purchases, " + skus.Count + " products)");
		if (queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(purchases, skus);
		}
	}
}
