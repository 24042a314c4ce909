using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class PlayerDuelpopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}


}
