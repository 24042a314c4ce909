// Stand-in support shared by the SDK stand-ins: the log line, the delays of their answers, and native callbacks sent by object name.
using UnityEngine;

/// <summary>
/// What the SDK stand-ins share: each call is logged as "[Sdk] call", answers arrive on the player
/// loop a moment later, and callbacks the native side sends to a named object go through SendMessage.
/// </summary>
internal static class SdkStandIn
{
	/// <summary>
	/// Real seconds until a load, a failure or a shown ad is reported.
	/// </summary>
	internal const float Soon = 0.1f;

	/// <summary>
	/// Real seconds until a shown ad is reported closed.
	/// </summary>
	internal const float Moment = 1f;

	/// <summary>
	/// Logs one SDK call, e.g. "[Chartboost] showInterstitial(default)".
	/// </summary>
	internal static void Log(string sdk, string message)
	{
		Debug.Log("[" + sdk + "] " + message);
	}

	/// <summary>
	/// Sends a native callback to the GameObject of that name, as the native side does with
	/// UnitySendMessage; logged and dropped when no such object is live.
	/// </summary>
	internal static void Send(string sdk, string objectName, string method, string argument)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Log(sdk, "no object \"" + objectName + "\" for " + method + "(" + argument + ")");
			return;
		}
		target.SendMessage(method, argument);
	}
}
