using UnityEngine;

/// <summary>
/// The scene's house-ad object: a singleton that holds the scene's bubble manager (the interactive
/// bubble ads) and names the ad networks that the house ads of ValvitixAdsProvider stand in for.
/// </summary>
public class ValvitixBanner : MonoBehaviour
{
	/// <summary>
	/// The ad networks a ValvitixAdsProvider can stand in for: AdMob, RevMob, Chartboost,
	/// PlayHaven, iAd, MoPub, MdotM, Burstly and AppLovin.
	/// </summary>
	public enum InterestitialProvider
	{
		AM,
		RM,
		CB,
		PH,
		IA,
		MP,
		MM,
		BP,
		AL
	}

	/// <summary>
	/// The ValvitixBanner of the loaded scene, or null when the scene has none.
	/// </summary>
	public static ValvitixBanner Instance { get; private set; }

	/// <summary>
	/// The scene's bubble manager, set on the scene object; null when the scene has no bubbles.
	/// </summary>
	public BubblesManager bubbleManager;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
