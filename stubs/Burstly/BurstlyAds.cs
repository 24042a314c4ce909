// Stand-in for the Burstly SDK: ad placements that log each call and report "placement|code" through BurstlyCallback on the callback object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Burstly ads: named interstitial and banner placements. Results go to the callback object as
/// BurstlyCallback("placement|code"): 32 shown, 128 closed by the user (an interstitial, a moment
/// later), 2 not received (with SdkNetwork.Fail("Burstly")).
/// </summary>
public static class BurstlyAds
{
	private const string Sdk = "Burstly";

	private static string callbackObject;
	private static readonly Dictionary<string, bool> isBanner = new Dictionary<string, bool>();

	/// <summary>
	/// Names the GameObject that receives BurstlyCallback.
	/// </summary>
	public static void setCallbackGameObjectName(string name)
	{
		SdkStandIn.Log(Sdk, "setCallbackGameObjectName(" + name + ")");
		callbackObject = name;
	}

	/// <summary>
	/// Creates an interstitial placement.
	/// </summary>
	public static void createInterstitialPlacement(string placement, string appId, string zoneId)
	{
		SdkStandIn.Log(Sdk, "createInterstitialPlacement(" + placement + ", " + appId + ", " + zoneId + ")");
		isBanner[placement] = false;
	}

	/// <summary>
	/// Creates a banner placement at x, y of size w by h.
	/// </summary>
	public static void createBannerPlacement(string placement, string appId, string zoneId, int x, int y, int width, int height)
	{
		SdkStandIn.Log(Sdk, "createBannerPlacement(" + placement + ", " + appId + ", " + zoneId + ", " + x + ", " + y + ", " + width + ", " + height + ")");
		isBanner[placement] = true;
	}

	/// <summary>
	/// Preloads the placement's ad.
	/// </summary>
	public static void cacheAd(string placement)
	{
		SdkStandIn.Log(Sdk, "cacheAd(" + placement + ")");
	}

	/// <summary>
	/// Shows the placement's ad; an unknown placement shows nothing.
	/// </summary>
	public static void showAd(string placement)
	{
		SdkStandIn.Log(Sdk, "showAd(" + placement + ")");
		if (!isBanner.ContainsKey(placement))
		{
			SdkStandIn.Log(Sdk, "no placement " + placement);
			return;
		}
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => Report(placement, 2));
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () => Report(placement, 32));
		if (!isBanner[placement])
		{
			PlayerLoop.After(SdkStandIn.Moment, () => Report(placement, 128));
		}
	}

	/// <summary>
	/// Puts the placement's banner on screen.
	/// </summary>
	public static void addBannerToView(string placement)
	{
		SdkStandIn.Log(Sdk, "addBannerToView(" + placement + "): banner created");
	}

	/// <summary>
	/// Takes the placement's banner off screen.
	/// </summary>
	public static void removeBannerFromView(string placement)
	{
		SdkStandIn.Log(Sdk, "removeBannerFromView(" + placement + "): banner destroyed");
	}

	private static void Report(string placement, int code)
	{
		SdkStandIn.Send(Sdk, callbackObject, "BurstlyCallback", placement + "|" + code);
	}
}
