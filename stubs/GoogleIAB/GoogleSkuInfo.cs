// Stand-in for the Google in-app billing SDK: the store's details of one product.
/// <summary>
/// A product's details in the store.
/// </summary>
public class GoogleSkuInfo
{
	/// <summary>
	/// The product's sku.
	/// </summary>
	public string productId;

	/// <summary>
	/// The product's title.
	/// </summary>
	public string title;

	/// <summary>
	/// The product's price, formatted for display.
	/// </summary>
	public string price;
}
