// Stand-in for the Flurry analytics SDK: logs the start and end of each session.
/// <summary>
/// A Flurry agent: opens and closes analytics sessions; both are logged.
/// </summary>
public class FlurryAgent
{
	/// <summary>
	/// Starts a session for the app's api key.
	/// </summary>
	public void onStartSession(string apiKey)
	{
		SdkStandIn.Log("Flurry", "onStartSession(" + apiKey + ")");
	}

	/// <summary>
	/// Ends the session.
	/// </summary>
	public void onEndSession()
	{
		SdkStandIn.Log("Flurry", "onEndSession()");
	}
}
