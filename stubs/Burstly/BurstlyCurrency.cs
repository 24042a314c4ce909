// Stand-in for the Burstly SDK: the currency part, of which only the callback object's name is set.
/// <summary>
/// Burstly's virtual currency.
/// </summary>
public static class BurstlyCurrency
{
	/// <summary>
	/// Names the GameObject that receives currency callbacks.
	/// </summary>
	public static void setCallbackGameObjectName(string name)
	{
		SdkStandIn.Log("Burstly", "currency setCallbackGameObjectName(" + name + ")");
	}
}
