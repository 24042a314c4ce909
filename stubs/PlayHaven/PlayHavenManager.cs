// Stand-in for the PlayHaven SDK: the manager component that holds the app's token and secret and raises the content events.
using PlayHaven;
using UnityEngine;

/// <summary>
/// PlayHaven's manager: holds the Android token and secret and raises the events of every content
/// request made by the PlayHavenContentRequesters in the scene.
/// </summary>
public class PlayHavenManager : MonoBehaviour
{
	/// <summary>
	/// When the manager asks for notifications.
	/// </summary>
	public enum WhenToGetNotifications
	{
		/// <summary>
		/// At Init.
		/// </summary>
		Initialization
	}

	/// <summary>
	/// The app's Android token.
	/// </summary>
	public string tokenAndroid;

	/// <summary>
	/// The app's Android secret.
	/// </summary>
	public string secretAndroid;

	/// <summary>
	/// Whether the manager runs on Android.
	/// </summary>
	public bool isAndroidSupported;

	/// <summary>
	/// When notifications are asked for.
	/// </summary>
	public WhenToGetNotifications whenToGetNotifications;

	/// <summary>
	/// A content request failed.
	/// </summary>
	public event ErrorHandler OnErrorContentRequest;

	/// <summary>
	/// Shown content went away.
	/// </summary>
	public event DismissHandler OnDismissContent;

	/// <summary>
	/// A content request was answered.
	/// </summary>
	public event RequestCompletedHandler OnRequestCompleted;

	/// <summary>
	/// Starts the manager with its token and secret.
	/// </summary>
	public void Init()
	{
		SdkStandIn.Log("PlayHaven", "Init(token " + tokenAndroid + ", secret " + secretAndroid + ", android " + isAndroidSupported + ", " + whenToGetNotifications + ")");
	}

	internal void ErrorContentRequest(int requestId, Error error)
	{
		if (OnErrorContentRequest != null)
		{
			OnErrorContentRequest(requestId, error);
		}
	}

	internal void DismissContent(int requestId, DismissType dismissType)
	{
		if (OnDismissContent != null)
		{
			OnDismissContent(requestId, dismissType);
		}
	}

	internal void RequestCompleted(int requestId)
	{
		if (OnRequestCompleted != null)
		{
			OnRequestCompleted(requestId);
		}
	}
}
