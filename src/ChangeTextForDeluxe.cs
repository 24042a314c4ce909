using UnityEngine;

/// <summary>
/// Sets the deluxe button's own sprite-font label and scale from the saved purchase state.
/// </summary>
public class ChangeTextForDeluxe : MonoBehaviour {
	
	private static ChangeTextForDeluxe instance;
	private GameObject labelObject;
	private Color color;
	

	/// <summary>
	/// Finds an existing component in the scene but never creates one, so callers must check for
	/// null.
	/// </summary>
	public static ChangeTextForDeluxe Instance
	{
		get
		{
			if (instance == null) {
				instance = FindObjectOfType(typeof(ChangeTextForDeluxe)) as ChangeTextForDeluxe;
				if (instance == null) {
					Debug.LogError ("[ChangeTextForDeluxe] not found.");
					return null;
				}
			}
			
			return instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		labelObject = this.gameObject;
		color = Color.white;
		ChangeText();
	}
	
	public void ChangeText()
	{
		Debug.Log ("====================ChangeText");
		
		
		// Either the saved deluxe flag or the shop reporting "Delux" as bought counts as owned;
		// the smaller 0.40 scale fits the longer label.
		if(PlayerPrefs.GetInt("BuyDeluxeMode",0) == 1 || ShopManager.Instance.IsItemBought("Delux"))//kupione
		{
			labelObject.transform.localScale = new Vector3(0.40f,0.40f,1);
			labelObject.GetComponent<exSpriteFont>().text = "Get a Free Game";
		}
		else
		{
			labelObject.transform.localScale = new Vector3(0.65f,0.65f,1);
			labelObject.GetComponent<exSpriteFont>().text = "DELUXE";
		}
	}
	
	
}
