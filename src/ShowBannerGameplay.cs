using UnityEngine;

/// <summary>
/// Shows an ad banner as soon as the holding object starts.
/// </summary>
public class ShowBannerGameplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PluginManager.ShowBanner();
	}
	
}
