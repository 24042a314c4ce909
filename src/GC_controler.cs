 /*
  * Opens the platform leaderboard for one game mode or for the total, with each method passing a
  * fixed leaderboard id to PluginManager.ShowLeaderboard. The singleton uses an instance found in
  * the scene or creates a bare GameObject that holds one.
  */
 using UnityEngine;

public class GC_controler : MonoBehaviour {

	private static GC_controler instance;
	
	public static GC_controler Instance
	{
		get
		{
			if (instance == null) {
				instance = FindObjectOfType(typeof(GC_controler)) as GC_controler;
				if (instance == null) {
					// The created object is not marked DontDestroyOnLoad, so it does not survive
					// the next scene load.
					GameObject go = new GameObject("GC_controler", typeof (GC_controler));
					instance = go.GetComponent<GC_controler> ();
				}
			}
			
			return instance;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	public  void ShowGC_NormalMode()
	{
		PluginManager.ShowLeaderboard("leaderboardID_Normal");
	}
	
	public  void ShowGC_FunMode()
	{
		PluginManager.ShowLeaderboard("leaderboardID_Fun");
	}
	
	public  void ShowGC_KidsMode()
	{
		PluginManager.ShowLeaderboard("leaderboardID_Kids");
	}
	
	public  void ShowGC_BabyMode()
	{
		PluginManager.ShowLeaderboard("leaderboardID_Baby");
	}
	
	public  void ShowGC_Total()
	{
		PluginManager.ShowLeaderboard("leaderboardID_Total");
	}
}
