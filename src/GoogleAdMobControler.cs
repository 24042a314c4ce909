using UnityEngine;

/// <summary>
/// Keeps the latest instance from Awake; the static flag makes ShowAdMob act at most once per run.
/// </summary>
public class GoogleAdMobControler : MonoBehaviour {

		public static GoogleAdMobControler instance;
		public string GoogleAdMobAppKey; 
		private static bool initiated = false;
		// Use this for initialization
		void Start () 
		{

				Debug.Log("--------------AdvertisementHandler.AdvSize.BANNER");
		}

		void Awake() 
		{
				instance = this;
	
		}
		
		public void ShowAdMob()
		{
				// Skipped when "NOads" is 1; the flag is set even though nothing else happens
				// here.
				if ( PlayerPrefs.GetInt("NOads", 0)!=1 && !initiated) 
				{
					initiated = true;

				}
				
				
		}
		
		public void HideAdMob()
		{

		}



}
