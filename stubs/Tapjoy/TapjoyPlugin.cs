// Stand-in for the Tapjoy SDK: connecting with the app id and secret key logs and a moment later reports the connection made (or failed).
using UnityEngine;

/// <summary>
/// Tapjoy. RequestTapjoyConnect connects the app; isConnected turns true a moment later, or stays
/// false with SdkNetwork.Fail("Tapjoy").
/// </summary>
public static class TapjoyPlugin
{
	private const string Sdk = "Tapjoy";

	/// <summary>
	/// True once the app connected to Tapjoy.
	/// </summary>
	public static bool isConnected { get; private set; }

	/// <summary>
	/// Connects the app with its Tapjoy id and secret key.
	/// </summary>
	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		SdkStandIn.Log(Sdk, "RequestTapjoyConnect(" + appId + ", " + secretKey + ")");
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			isConnected = !SdkNetwork.IsDown(Sdk);
			SdkStandIn.Log(Sdk, isConnected ? "connected" : "connect failed: network down");
		});
	}
}
