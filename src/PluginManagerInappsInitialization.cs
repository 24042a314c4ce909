/*
 * Once PluginManager reports ready, this registers the four in-app product IDs in actInapps with
 * it, then logs when it reports that setup succeeded.
 */
using UnityEngine;

public class PluginManagerInappsInitialization : MonoBehaviour {

	string[] actInapps = new string[] {"inapp_FunMode", "inapp_BabyMode","inapp_DeluxeMode", "inapp_KidsMode"};
	void Start ()
	{
		Logger.Log("Init inapps start");
	
		// Subscribing in Start delays InitInapps until the ready event fires.
		PluginManager.PluginManagerIsReadyEvent += InappInit;
		PluginManager.InitInappsSuccessfullEvent += InitSuccessfull;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitSuccessfull()
	{
		Logger.Log("Init inapps successfull");
	}
	
	public void InappInit()
	{
		Logger.Log("Innaps initialization");
		PluginManager.InitInapps(actInapps);
	}

}
