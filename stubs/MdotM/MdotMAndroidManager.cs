// Stand-in for the MdotM SDK (Android binding): the manager that receives the native callbacks and raises the SDK's events.
using System;

/// <summary>
/// Receives MdotM's native callbacks by name (on the object "MdotMAndroidManager") and raises the
/// matching static events. The string argument of each callback is only logged.
/// </summary>
public class MdotMAndroidManager : SdkManager<MdotMAndroidManager>
{
	/// <summary>
	/// A banner was received.
	/// </summary>
	public static event Action onReceiveBannerAdEvent;

	/// <summary>
	/// A banner could not be received.
	/// </summary>
	public static event Action onReceiveBannerAdErrorEvent;

	/// <summary>
	/// The user tapped the banner.
	/// </summary>
	public static event Action onReceiveClickInBannerAdEvent;

	/// <summary>
	/// An interstitial was received.
	/// </summary>
	public static event Action onReceiveInterstitialAdEvent;

	/// <summary>
	/// An interstitial could not be received.
	/// </summary>
	public static event Action onReceiveInterstitialAdErrorEvent;

	/// <summary>
	/// A shown interstitial closed.
	/// </summary>
	public static event Action onDismissInterstitialAdEvent;

	/// <summary>
	/// A tap on an ad leaves the app.
	/// </summary>
	public static event Action adWillLeaveApplicationEvent;

	/// <summary>
	/// Native callback: a banner was received.
	/// </summary>
	public void onReceiveBannerAd(string message)
	{
		Raise("onReceiveBannerAd", message, onReceiveBannerAdEvent);
	}

	/// <summary>
	/// Native callback: a banner could not be received.
	/// </summary>
	public void onReceiveBannerAdError(string message)
	{
		Raise("onReceiveBannerAdError", message, onReceiveBannerAdErrorEvent);
	}

	/// <summary>
	/// Native callback: the user tapped the banner.
	/// </summary>
	public void onReceiveClickInBannerAd(string message)
	{
		Raise("onReceiveClickInBannerAd", message, onReceiveClickInBannerAdEvent);
	}

	/// <summary>
	/// Native callback: an interstitial was received.
	/// </summary>
	public void onReceiveInterstitialAd(string message)
	{
		Raise("onReceiveInterstitialAd", message, onReceiveInterstitialAdEvent);
	}

	/// <summary>
	/// Native callback: an interstitial could not be received.
	/// </summary>
	public void onReceiveInterstitialAdError(string message)
	{
		Raise("onReceiveInterstitialAdError", message, onReceiveInterstitialAdErrorEvent);
	}

	/// <summary>
	/// Native callback: a shown interstitial closed.
	/// </summary>
	public void onDismissInterstitialAd(string message)
	{
		Raise("onDismissInterstitialAd", message, onDismissInterstitialAdEvent);
	}

	/// <summary>
	/// Native callback: a tap on an ad leaves the app.
	/// </summary>
	public void adWillLeaveApplication(string message)
	{
		Raise("adWillLeaveApplication", message, adWillLeaveApplicationEvent);
	}

	private static void Raise(string callback, string message, Action handlers)
	{
		SdkStandIn.Log("MdotM", callback + "(" + message + ")");
		if (handlers != null)
		{
			handlers();
		}
	}
}
