// Stand-in for the AppLovin SDK: logs each call and reports to the object "AppLovinProvider" by name (AdDidLoad, AdWasDisplayed, AdWasHidden, AdDidFail) a moment later.
using UnityEngine;

/// <summary>
/// AppLovin: interstitials and banners. Its native side calls back by name on the GameObject
/// "AppLovinProvider" (the callers register no listener). An interstitial is loaded, displayed and
/// hidden a moment later; a banner is loaded and displayed; with SdkNetwork.Fail("AppLovin") AdDidFail
/// comes instead.
/// </summary>
public static class AppLovin
{
	private const string Sdk = "AppLovin";
	private const string Listener = "AppLovinProvider";

	/// <summary>
	/// Starts the SDK.
	/// </summary>
	public static void InitializeSdk()
	{
		SdkStandIn.Log(Sdk, "InitializeSdk()");
	}

	/// <summary>
	/// Shows an interstitial.
	/// </summary>
	public static void ShowInterstitial()
	{
		SdkStandIn.Log(Sdk, "ShowInterstitial()");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => Send("AdDidFail", "interstitial"));
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			Send("AdDidLoad", "interstitial");
			Send("AdWasDisplayed", "interstitial");
		});
		PlayerLoop.After(SdkStandIn.Moment, () => Send("AdWasHidden", "interstitial"));
	}

	/// <summary>
	/// Sets the width of the next banner.
	/// </summary>
	public static void SetAdWidth(int width)
	{
		SdkStandIn.Log(Sdk, "SetAdWidth(" + width + ")");
	}

	/// <summary>
	/// Shows a banner at x, y (coded places: -10000/-20000/-30000 centre/left/right, -40000/-50000 top/bottom).
	/// </summary>
	public static void ShowAd(int x, int y)
	{
		SdkStandIn.Log(Sdk, "ShowAd(" + x + ", " + y + "): banner created");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => Send("AdDidFail", "banner"));
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			Send("AdDidLoad", "banner");
			Send("AdWasDisplayed", "banner");
		});
	}

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public static void HideAd()
	{
		SdkStandIn.Log(Sdk, "HideAd(): banner destroyed");
	}

	private static void Send(string method, string argument)
	{
		SdkStandIn.Send(Sdk, Listener, method, argument);
	}
}
