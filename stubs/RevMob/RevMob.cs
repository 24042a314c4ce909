// Stand-in for the RevMob SDK: a session that logs each call and reports to its listener object (IRevMobListener methods sent by name) a moment later.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A RevMob session. Its callbacks go by name to the GameObject given to Start: an ad shown is
/// received and displayed, then closed a moment later; with SdkNetwork.Fail("RevMob") it fails
/// (AdDidFail) instead.
/// </summary>
public class RevMob
{
	private const string Sdk = "RevMob";

	private readonly string listenerName;

	private RevMob(string listenerName)
	{
		this.listenerName = listenerName;
	}

	/// <summary>
	/// Starts a session for the app ids per platform (e.g. {"IOS": id}); callbacks go to the
	/// GameObject named gameObjectName. The install is reported a moment later.
	/// </summary>
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		List<string> ids = new List<string>();
		foreach (KeyValuePair<string, string> pair in appIds)
		{
			ids.Add(pair.Key + "=" + pair.Value);
		}
		SdkStandIn.Log(Sdk, "Start(" + string.Join(", ", ids.ToArray()) + ", " + gameObjectName + ")");
		RevMob revmob = new RevMob(gameObjectName);
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			if (SdkNetwork.IsDown(Sdk))
			{
				revmob.Send("InstallDidFail", "network down");
			}
			else
			{
				revmob.Send("InstallDidReceive", "install registered");
			}
		});
		return revmob;
	}

	/// <summary>
	/// Sets how long a request may take.
	/// </summary>
	public void SetTimeoutInSeconds(int seconds)
	{
		SdkStandIn.Log(Sdk, "SetTimeoutInSeconds(" + seconds + ")");
	}

	/// <summary>
	/// Shows a full-screen ad.
	/// </summary>
	public void ShowFullscreen()
	{
		SdkStandIn.Log(Sdk, "ShowFullscreen()");
		ShowAd("Fullscreen");
	}

	/// <summary>
	/// Shows a pop-up ad.
	/// </summary>
	public void ShowPopup()
	{
		SdkStandIn.Log(Sdk, "ShowPopup()");
		ShowAd("Popup");
	}

	/// <summary>
	/// Opens the ad link, which leaves the app for the advertised page; nothing is reported back.
	/// </summary>
	public void OpenAdLink()
	{
		SdkStandIn.Log(Sdk, "OpenAdLink()");
	}

	/// <summary>
	/// Makes a banner at x, y (points) of the given size for the given orientations; it shows on Show.
	/// </summary>
	public RevMobBanner CreateBanner(float x, float y, float width, float height, ScreenOrientation[] orientations)
	{
		SdkStandIn.Log(Sdk, "CreateBanner(" + x + ", " + y + ", " + width + "x" + height + ")");
		return new RevMobBanner(this);
	}

	/// <summary>
	/// Reports an ad of that kind received and displayed, then closed a moment later; or failed.
	/// </summary>
	internal void ShowAd(string adType)
	{
		if (SdkNetwork.IsDown(Sdk))
		{
			PlayerLoop.After(SdkStandIn.Soon, () => Send("AdDidFail", adType));
			return;
		}
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			Send("AdDidReceive", adType);
			Send("AdDisplayed", adType);
		});
		if (adType != "Banner")
		{
			PlayerLoop.After(SdkStandIn.Moment, () => Send("UserClosedTheAd", adType));
		}
	}

	private void Send(string method, string argument)
	{
		SdkStandIn.Send(Sdk, listenerName, method, argument);
	}
}
