using UnityEngine;

/// <summary>
/// Used only in iphone. iphone has problem with 9:16 ratio. Unity is not able to manage switching on and off sprites and gameobjects. 
/// </summary>
public class ShowIfiPhone : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides this object and all its children at start.
		this.gameObject.SetActiveRecursively(false);
	}
	
}
