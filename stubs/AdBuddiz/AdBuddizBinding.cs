// Stand-in for the AdBuddiz SDK: logs the ad shown and, a moment later, closed (the callers listen to no AdBuddiz event).
using UnityEngine;

/// <summary>
/// AdBuddiz: full-screen ads. A shown ad closes a moment later; with SdkNetwork.Fail("AdBuddiz") it
/// fails to show. Both are only logged, as the callers listen to nothing.
/// </summary>
public static class AdBuddizBinding
{
	/// <summary>
	/// Shows a full-screen ad.
	/// </summary>
	public static void showAd()
	{
		if (SdkNetwork.IsDown("AdBuddiz"))
		{
			SdkStandIn.Log("AdBuddiz", "showAd(): failed, network down");
			return;
		}
		SdkStandIn.Log("AdBuddiz", "showAd(): shown");
		PlayerLoop.After(SdkStandIn.Moment, () => SdkStandIn.Log("AdBuddiz", "ad closed"));
	}
}
