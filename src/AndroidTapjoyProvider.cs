using UnityEngine;

/// <summary>
/// Connects the app to Tapjoy on Android; it shows no ads and raises no events.
/// </summary>
public class AndroidTapjoyProvider : MonoBehaviour
{
	/// <summary>
	/// Re-parents itself and connects to Tapjoy with ids {appId, secretKey}.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
		{
			this.transform.parent = parent;
		}

		Logger.Log("Tapjoy connect with app id " + ids[0]);
		TapjoyPlugin.RequestTapjoyConnect(ids[0], ids[1]);
	}
}
