/*
 * Keeps a static instance, set in Start. DisableCameras turns off every enabled camera and
 * remembers them, and EnableCameras turns those back on and forgets them.
 */
using System.Collections.Generic;
using UnityEngine;



public class PMCameraControler : MonoBehaviour 
{
    public static PMCameraControler instance;

    bool camerasDisable = false;
    List<Camera> cameras;

	// Use this for initialization
	void Start () 
    {
         instance = this;
	}
	
    public void EnableCameras()
    {
        // Calling this before DisableCameras does nothing, so the list is never read while null.
        if (camerasDisable)
        {
            for (int i = 0; i != cameras.Count; ++i)
            { 
                cameras[i].enabled = true;
            }

            cameras.Clear();
            camerasDisable = false;
        }
    }
    public void DisableCameras()
    {
        if (!camerasDisable)
        {
            if (cameras == null)
            { 
                cameras = new List<Camera>();
            }
            // A disabled camera drops out of Camera.allCameras, so index 0 is a new camera on each
            // pass until none are enabled.
            while(Camera.allCamerasCount > 0)
            {
                cameras.Add(Camera.allCameras[0]);
                Camera.allCameras[0].enabled = false;
            }

            camerasDisable = true;
        }
    }

}
