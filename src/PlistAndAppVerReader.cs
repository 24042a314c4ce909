using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

//Helompers to obtain the application version from xcode (on ios it is determined in xcode)
//And to get configuration from plist
public class PlistAndAppVerReader : MonoBehaviour
{
	/// <summary>
	/// Native functions resolved inside the iOS app binary ("__Internal"); they are not available
	/// on other platforms.
	/// </summary>
	[DllImport("__Internal")]
	private static extern string _GetAppVersion();
	
	[DllImport("__Internal")]
	private static extern string _GetBundleIdentifier();

	[DllImport("__Internal")]
	private static extern string _GetPlist(string filename);

	[DllImport("__Internal")]
	private static extern bool _CanShowAppstoreInWindow();

	[DllImport("__Internal")]
	private static extern float _GetOSVersion();

	public static float GetOSVersion()
	{
		return _GetOSVersion();
	}

	private static PlistAndAppVerReader instance = null;

	static GameObject go;

	static PlistAndAppVerReader GetInstance()
	{
		if (instance == null)
		{
			go = new GameObject();
			instance = go.AddComponent<PlistAndAppVerReader>();
			DontDestroyOnLoad(go);
		}

		return instance;
	}
	
	public static bool CanShowAppstoreInWindow()
	{
		return _CanShowAppstoreInWindow();
	}

	public static string GetBundleIdentifier()
	{
		return _GetBundleIdentifier();
	}

	public static string GetAppVersion()
	{
		return "1.0";
	}

	public static Dictionary<string, string> GetPlistDict (string filename)
	{
		Dictionary<string, string> outDict = new Dictionary<string, string>();

		string res = _GetPlist(filename);

		// The native result alternates keys and values joined by ";;;", so "a;;;1;;;b;;;2" becomes
		// {a: 1, b: 2}. An odd count or a repeated key throws.
		string[] res_arr = res.Split(new string[]{";;;"}, System.StringSplitOptions.None);

		for (int i = 0; i < res_arr.Length; i+=2)
		{
			Debug.Log(res_arr[i] + " === " + res_arr[i+1]);
			outDict.Add(res_arr[i], res_arr[i+1]);
		}

		return outDict;
	}
}
