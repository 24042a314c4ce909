using UnityEngine;

/// <summary>
/// iOS peer of AndroidFastRevmobProvider: the same RevMob-style full-screen ad drawn with OnGUI,
/// which disables touches while it is up; its links and popups use the RevMob instance of the
/// scene's IOSRevmobProvider.
/// </summary>
public class IOSFastRevmobProvider : AndroidFastRevmobProvider, IAdsProvider
{
	/// <summary>
	/// Initializes the ad as AndroidFastRevmobProvider does, then takes the RevMob instance of the
	/// first IOSRevmobProvider on the scene, which must be initialized before.
	/// </summary>
	public new void Initialize(Transform parent, string[] ids)
	{
		base.Initialize(parent, ids);

		IOSRevmobProvider[] revmobProviders = (IOSRevmobProvider[])FindObjectsOfType(typeof(IOSRevmobProvider));
		if (revmobProviders.Length > 0)
		{
			revmob = revmobProviders[0].GetRevMobInstance();
		}
	}

	/// <summary>
	/// Initializes without a parent.
	/// </summary>
	public new void Initialize(string[] ids)
	{
		Initialize(null, ids);
	}
}
