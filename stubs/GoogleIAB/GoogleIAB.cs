// Stand-in for the Google in-app billing SDK: answers UNPAID (a purchase fails, the inventory holds no purchase) unless a test's own call granted the product.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Google Play billing. The account owns nothing and pays for nothing: purchaseProduct reports
/// purchaseFailedEvent and queryInventory lists no purchase, except for products a test granted with
/// GrantForTest, which are bought and owned. Answers come a moment later through GoogleIABManager;
/// with SdkNetwork.Fail("GoogleIAB") every request fails.
/// </summary>
public static class GoogleIAB
{
	private const string Sdk = "GoogleIAB";

	private static readonly List<string> granted = new List<string>();

	/// <summary>
	/// Test hook: the account pays for and owns this sku from now on (until ResetGrantsForTest).
	/// </summary>
	public static void GrantForTest(string sku)
	{
		SdkStandIn.Log(Sdk, "GrantForTest(" + sku + ")");
		if (!granted.Contains(sku))
		{
			granted.Add(sku);
		}
	}

	/// <summary>
	/// Test hook: takes back every grant.
	/// </summary>
	public static void ResetGrantsForTest()
	{
		granted.Clear();
	}

	/// <summary>
	/// Starts billing with the app's public key.
	/// </summary>
	public static void init(string publicKey)
	{
		SdkStandIn.Log(Sdk, "init(" + publicKey + ")");
	}

	/// <summary>
	/// Turns the SDK's own logging on or off.
	/// </summary>
	public static void enableLogging(bool enable)
	{
		SdkStandIn.Log(Sdk, "enableLogging(" + enable + ")");
	}

	/// <summary>
	/// Asks for the owned purchases and the details of these skus; queryInventorySucceededEvent
	/// follows with the granted purchases and one GoogleSkuInfo per sku (title and price made from the
	/// sku). A null array asks for no details.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		string[] asked = skus ?? new string[0];
		SdkStandIn.Log(Sdk, "queryInventory(" + string.Join(", ", asked) + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				GoogleIABManager.Instance.queryInventoryFailed("network down");
				return;
			}
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			foreach (string sku in granted)
			{
				purchases.Add(new GooglePurchase { productId = sku });
			}
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in asked)
			{
				infos.Add(new GoogleSkuInfo { productId = sku, title = sku, price = "price of " + sku });
			}
			GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
		});
	}

	/// <summary>
	/// Buys the sku: purchaseSucceededEvent follows if a test granted it, purchaseFailedEvent otherwise.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		SdkStandIn.Log(Sdk, "purchaseProduct(" + sku + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (granted.Contains(sku) && !SdkNetwork.IsDown(Sdk))
			{
				GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku });
			}
			else
			{
				GoogleIABManager.Instance.purchaseFailed(sku);
			}
		});
	}
}
