// Stand-in for the MdotM SDK: the banner sizes and screen positions of its Android and iOS bindings.
/// <summary>
/// Android banner sizes.
/// </summary>
public enum MdotMBanner
{
	/// <summary>
	/// Tablet banner.
	/// </summary>
	BANNER_IPAD,

	/// <summary>
	/// Phone banner.
	/// </summary>
	BANNER_IPHONE
}

/// <summary>
/// Android banner positions.
/// </summary>
public enum MdotMAdLocation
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
/// iOS banner sizes.
/// </summary>
public enum MdotMBannerType
{
	/// <summary>
	/// iPad banner.
	/// </summary>
	normal_ipad,

	/// <summary>
	/// iPhone banner.
	/// </summary>
	normal_iphone
}

/// <summary>
/// iOS banner positions.
/// </summary>
public enum MdotMAdPosition
{
	/// <summary>Top, left.</summary>
	top_left,
	/// <summary>Top, centre.</summary>
	top_center,
	/// <summary>Top, right.</summary>
	top_right,
	/// <summary>Bottom, left.</summary>
	bottom_left,
	/// <summary>Bottom, centre.</summary>
	bottom_center,
	/// <summary>Bottom, right.</summary>
	bottom_right
}
