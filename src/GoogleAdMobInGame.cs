using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class GoogleAdMobInGame : MonoBehaviour {

	// Use this for initialization
	void Start () {

		
	}




}
