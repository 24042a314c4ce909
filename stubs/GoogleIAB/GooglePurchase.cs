// Stand-in for the Google in-app billing SDK: a purchase the account owns.
/// <summary>
/// A purchase: the product bought.
/// </summary>
public class GooglePurchase
{
	/// <summary>
	/// The product's sku.
	/// </summary>
	public string productId;
}
