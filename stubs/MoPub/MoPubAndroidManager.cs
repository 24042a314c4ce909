// Stand-in for the MoPub SDK (Android binding): the manager that receives the native callbacks and raises the SDK's events.
using System;

/// <summary>
/// Receives MoPub's native callbacks by name (on the object "MoPubAndroidManager") and raises the
/// matching static events. The string argument of each callback is only logged.
/// </summary>
public class MoPubAndroidManager : SdkManager<MoPubAndroidManager>
{
	/// <summary>
	/// A banner could not be loaded.
	/// </summary>
	public static event Action onAdFailedEvent;

	/// <summary>
	/// An interstitial could not be loaded.
	/// </summary>
	public static event Action onInterstitialFailedEvent;

	/// <summary>
	/// An interstitial was loaded.
	/// </summary>
	public static event Action onInterstitialLoadedEvent;

	/// <summary>
	/// A shown interstitial closed.
	/// </summary>
	public static event Action onInterstitialDismissedEvent;

	/// <summary>
	/// Native callback: a banner could not be loaded.
	/// </summary>
	public void onAdFailed(string message)
	{
		Raise("onAdFailed", message, onAdFailedEvent);
	}

	/// <summary>
	/// Native callback: an interstitial could not be loaded.
	/// </summary>
	public void onInterstitialFailed(string message)
	{
		Raise("onInterstitialFailed", message, onInterstitialFailedEvent);
	}

	/// <summary>
	/// Native callback: an interstitial was loaded.
	/// </summary>
	public void onInterstitialLoaded(string message)
	{
		Raise("onInterstitialLoaded", message, onInterstitialLoadedEvent);
	}

	/// <summary>
	/// Native callback: a shown interstitial closed.
	/// </summary>
	public void onInterstitialDismissed(string message)
	{
		Raise("onInterstitialDismissed", message, onInterstitialDismissedEvent);
	}

	private static void Raise(string callback, string message, Action handlers)
	{
		SdkStandIn.Log("MoPub", callback + "(" + message + ")");
		if (handlers != null)
		{
			handlers();
		}
	}
}
