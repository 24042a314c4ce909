using System;
using System.Collections.Generic;
using UnityEngine;

//Helpers to obtain the application version from xcode (on ios it is determined in xcode)
public class TestPlistAndAppVerReader : MonoBehaviour 
{
    /// <summary>
    /// Debug buttons that log the app version and every entry of the "testplist" plist. The plist
    /// call needs the native iOS reader.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(500, 10, 100, 50), "Get App Version"))
        {
            Debug.Log("App Verssion: " + PlistAndAppVerReader.GetAppVersion());
        }

        if (GUI.Button(new Rect(500, 70, 100, 50), "Get Plist"))
        {
            Debug.Log("Plist content: ");
            Dictionary<string, string> dict = PlistAndAppVerReader.GetPlistDict("testplist");

            foreach (KeyValuePair<string, string> entry in dict)
            {
                Debug.Log(entry.Key + "   :   " + entry.Value);
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
