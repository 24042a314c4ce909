/*
 * Static wrappers over native functions linked into the player through __Internal. The plist is
 * passed back from native code as one joined string and split here into a dictionary.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

//Helpers to obtain the application version from xcode (on ios it is determined in xcode)
//And to get configuration from plist
public class PlistAndAppVerReader : MonoBehaviour
{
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

	/// <summary>
	/// Lazily creates a new GameObject carrying this component and keeps it across scene loads.
	/// </summary>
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
		// Returns a fixed string and does not query the native side.
		return "1.0";
	}

	public static Dictionary<string, string> GetPlistDict (string filename)
	{
		Dictionary<string, string> plist = new Dictionary<string, string>();

		string joined = _GetPlist(filename);

		// Expects key;;;value;;;key;;;value, so even indexes are keys and odd ones are values. For
		// example, "a;;;1;;;b;;;2" gives {a: 1, b: 2}.
		string[] keysAndValues = joined.Split(new string[]{";;;"}, System.StringSplitOptions.None);

		for (int i = 0; i < keysAndValues.Length; i+=2)
		{
			Debug.Log(keysAndValues[i] + " === " + keysAndValues[i+1]);
			// A repeated key makes Dictionary.Add throw.
			plist.Add(keysAndValues[i], keysAndValues[i+1]);
		}

		return plist;
	}
}
