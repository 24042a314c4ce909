using UnityEngine;

/// <summary>
/// Starts a Flurry session at init and ends or restarts it as the app is paused and resumed.
/// </summary>
public class AndroidFlurryProvider : MonoBehaviour 
{
	FlurryAgent flurry = null;
	string flurryId;
	
	public void Initialize ( Transform parent, string[] ids ) 
	{
		if ( parent != null )
		{
			this.transform.parent = parent;
		}
		
		// ids[0] is the Flurry key and is kept for restarting sessions on resume.
		flurryId = ids[0];
		flurry = new FlurryAgent();
		flurry.onStartSession(flurryId);
	}

	public void Initialize( string[] ids )
	{
		Initialize( null, ids );
	}
	

	private void OnApplicationPause(bool pauseStatus)
	{
		bool pause = pauseStatus;  // For a mobile Unity game this usually means the user is
                                   // pressing the home button, so that the app isn't in the
                                   // foreground.
		if ( flurry == null )
			return;
		
		if (pause) {
			flurry.onEndSession();
		} else {
			flurry.onStartSession (flurryId);
		}
	}
}
