using UnityEngine;

/// <summary>
/// setting size popup(should be used other method)
/// </summary>
public class SetSizeOnDevice : MonoBehaviour {

	// Use this for initialization
	void Start () {

		float FinalSize;

		float HeightCam = Screen.height;
		float WidthCam  = Screen.width;
		
		GameObject pnt = this.gameObject;
		
		#if UNITY_EDITOR
		if(WidthCam < HeightCam)
			FinalSize = WidthCam/HeightCam;
		else
			FinalSize = HeightCam/WidthCam;
		#endif
		
		#if UNITY_ANDROID
		if(WidthCam < HeightCam)
			FinalSize = WidthCam/HeightCam;
		else
			FinalSize = HeightCam/WidthCam;
		#else
		if(WidthCam < HeightCam)
			FinalSize = WidthCam/HeightCam;
		else
			FinalSize = HeightCam/WidthCam;
		#endif
		
		if(FinalSize<0.58f)//320 480
		{
			pnt.transform.localScale = new Vector3( 0.75f , pnt.transform.localScale.y,pnt.transform.localScale.z);
		}
		else if(FinalSize<0.68f)// 640*960 ipad
		{
			pnt.transform.localScale = new Vector3( 0.89f , pnt.transform.localScale.y,pnt.transform.localScale.z);
		}
		else
		{
			pnt.transform.localScale = new Vector3( 1f , pnt.transform.localScale.y , pnt.transform.localScale.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
