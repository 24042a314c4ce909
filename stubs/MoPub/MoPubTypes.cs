// Stand-in for the MoPub SDK: the banner places and sizes of its Android and iOS bindings.
/// <summary>
/// Android banner positions.
/// </summary>
public enum MoPubAdPlacement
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

/// <summary>
/// iOS banner positions.
/// </summary>
public enum MoPubAdPosition
{
	/// <summary>Top, left.</summary>
	topLeft,
	/// <summary>Top, centre.</summary>
	topCenter,
	/// <summary>Top, right.</summary>
	topRight,
	/// <summary>Bottom, left.</summary>
	bottomLeft,
	/// <summary>Bottom, centre.</summary>
	bottomCenter,
	/// <summary>Bottom, right.</summary>
	bottomRight
}

/// <summary>
/// iOS banner sizes.
/// </summary>
public enum MoPubBannerType
{
	/// <summary>Phone banner, 320x50.</summary>
	Size320x50,
	/// <summary>Tablet banner, 728x90.</summary>
	Size728x90
}
