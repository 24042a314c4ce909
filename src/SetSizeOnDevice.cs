using UnityEngine;

/// <summary>
/// setting size popup(should be used other method)
/// </summary>
public class SetSizeOnDevice : MonoBehaviour {

	// Use this for initialization
	void Start () {

		float sideRatio;

		float screenHeight = Screen.height;
		float screenWidth  = Screen.width;
		
		GameObject popup = this.gameObject;
		
		#if UNITY_EDITOR
		if(screenWidth < screenHeight)
			sideRatio = screenWidth/screenHeight;
		else
			sideRatio = screenHeight/screenWidth;
		#endif
		
		#if UNITY_ANDROID
		if(screenWidth < screenHeight)
			sideRatio = screenWidth/screenHeight;
		else
			sideRatio = screenHeight/screenWidth;
		#else
		if(screenWidth < screenHeight)
			sideRatio = screenWidth/screenHeight;
		else
			sideRatio = screenHeight/screenWidth;
		#endif
		
		if(sideRatio<0.58f)//320 480
		{
			popup.transform.localScale = new Vector3( 0.75f , popup.transform.localScale.y,popup.transform.localScale.z);
		}
		else if(sideRatio<0.68f)// 640*960 ipad
		{
			popup.transform.localScale = new Vector3( 0.89f , popup.transform.localScale.y,popup.transform.localScale.z);
		}
		else
		{
			popup.transform.localScale = new Vector3( 1f , popup.transform.localScale.y , popup.transform.localScale.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
