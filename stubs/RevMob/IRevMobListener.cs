// Stand-in for the RevMob SDK: the listener whose methods the native side calls by name on the object given to RevMob.Start.
/// <summary>
/// RevMob's callbacks; each gets the ad kind ("Fullscreen", "Popup", "Banner") or, for the install
/// ones, a message.
/// </summary>
public interface IRevMobListener
{
	/// <summary>
	/// An ad was received.
	/// </summary>
	void AdDidReceive(string revMobAdType);

	/// <summary>
	/// An ad could not be received.
	/// </summary>
	void AdDidFail(string revMobAdType);

	/// <summary>
	/// An ad is on screen.
	/// </summary>
	void AdDisplayed(string revMobAdType);

	/// <summary>
	/// The user tapped the ad.
	/// </summary>
	void UserClickedInTheAd(string revMobAdType);

	/// <summary>
	/// The user closed the ad.
	/// </summary>
	void UserClosedTheAd(string revMobAdType);

	/// <summary>
	/// The install was registered.
	/// </summary>
	void InstallDidReceive(string message);

	/// <summary>
	/// The install could not be registered.
	/// </summary>
	void InstallDidFail(string message);
}
