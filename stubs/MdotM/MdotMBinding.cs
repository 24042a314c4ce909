// Stand-in for the MdotM SDK (iOS binding): logs each call; a banner that cannot load is reported by the native callback ShowBannerFail on the object "MdotMProvider".
using UnityEngine;

/// <summary>
/// MdotM on iOS: banners. The native side reports to the GameObject "MdotMProvider" by name; with
/// SdkNetwork.Fail("MdotM") a created banner is reported failed (ShowBannerFail).
/// </summary>
public static class MdotMBinding
{
	private const string Sdk = "MdotM";

	/// <summary>
	/// Creates a banner of that type at that place.
	/// </summary>
	public static void createBanner(MdotMBannerType type, MdotMAdPosition position)
	{
		SdkStandIn.Log(Sdk, "createBanner(" + type + ", " + position + "): created");
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => SdkStandIn.Send(Sdk, "MdotMProvider", "ShowBannerFail", "network down"));
		}
	}

	/// <summary>
	/// Destroys the banner.
	/// </summary>
	public static void destroyBanner()
	{
		SdkStandIn.Log(Sdk, "destroyBanner(): destroyed");
	}
}
