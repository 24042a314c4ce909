// Stand-in for the AdMob SDK (Android binding): the banner sizes and places.
/// <summary>
/// Banner sizes.
/// </summary>
public enum AdMobAndroidAd
{
	/// <summary>
	/// The standard banner.
	/// </summary>
	BANNER
}

/// <summary>
/// Banner positions.
/// </summary>
public enum AdMobAdPlacement
{
	/// <summary>Top, left.</summary>
	TOP_LEFT,
	/// <summary>Top, centre.</summary>
	TOP_CENTER,
	/// <summary>Top, right.</summary>
	TOP_RIGHT,
	/// <summary>Bottom, left.</summary>
	BOTTOM_LEFT,
	/// <summary>Bottom, centre.</summary>
	BOTTOM_CENTER,
	/// <summary>Bottom, right.</summary>
	BOTTOM_RIGHT
}
