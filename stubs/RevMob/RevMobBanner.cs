// Stand-in for the RevMob SDK: a banner made by RevMob.CreateBanner; showing it reports it received and displayed (or failed) to the session's listener.
/// <summary>
/// A RevMob banner: Show puts it up (reported as "Banner" to the listener), Hide takes it down,
/// Release frees it.
/// </summary>
public class RevMobBanner
{
	private readonly RevMob revmob;

	internal RevMobBanner(RevMob revmob)
	{
		this.revmob = revmob;
	}

	/// <summary>
	/// Shows the banner.
	/// </summary>
	public void Show()
	{
		SdkStandIn.Log("RevMob", "banner Show()");
		revmob.ShowAd("Banner");
	}

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public void Hide()
	{
		SdkStandIn.Log("RevMob", "banner Hide()");
	}

	/// <summary>
	/// Frees the banner; it is destroyed.
	/// </summary>
	public void Release()
	{
		SdkStandIn.Log("RevMob", "banner Release(): destroyed");
	}
}
