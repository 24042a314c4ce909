// Stand-in for the PlayHaven SDK: a content requester for one placement; a request is answered and its content closed a moment later, through the manager's events.
using PlayHaven;
using UnityEngine;

/// <summary>
/// Requests the content of one placement. Request reports the request completed and the content
/// shown, then dismissed (DismissType.Close) a moment later, through the PlayHavenManager in the
/// scene; with SdkNetwork.Fail("PlayHaven") it reports OnErrorContentRequest instead.
/// </summary>
public class PlayHavenContentRequester : MonoBehaviour
{
	/// <summary>
	/// When content is requested or prefetched.
	/// </summary>
	public enum WhenToRequest
	{
		/// <summary>
		/// Left to the SDK.
		/// </summary>
		Auto
	}

	private static int lastRequestId;

	/// <summary>
	/// The placement whose content is requested.
	/// </summary>
	public string placement;

	/// <summary>
	/// When content is prefetched.
	/// </summary>
	public WhenToRequest prefetch;

	/// <summary>
	/// When content is requested.
	/// </summary>
	public WhenToRequest whenToRequest;

	/// <summary>
	/// Sets the requester up.
	/// </summary>
	public void Init()
	{
		SdkStandIn.Log("PlayHaven", "requester Init(" + placement + ")");
	}

	/// <summary>
	/// Requests and shows the placement's content.
	/// </summary>
	public void Request()
	{
		int requestId = ++lastRequestId;
		SdkStandIn.Log("PlayHaven", "Request(" + placement + ") id " + requestId);
		PlayerLoop.After(SdkStandIn.Soon, () =>
		{
			PlayHavenManager manager = (PlayHavenManager)FindObjectOfType(typeof(PlayHavenManager));
			if (manager == null)
			{
				SdkStandIn.Log("PlayHaven", "no PlayHavenManager for request " + requestId);
				return;
			}
			if (SdkNetwork.IsDown("PlayHaven"))
			{
				manager.ErrorContentRequest(requestId, new Error());
				return;
			}
			manager.RequestCompleted(requestId);
			SdkStandIn.Log("PlayHaven", "content shown (" + placement + ")");
			PlayerLoop.After(SdkStandIn.Moment, () =>
			{
				if (manager != null)
				{
					manager.DismissContent(requestId, DismissType.Close);
				}
			});
		});
	}
}
