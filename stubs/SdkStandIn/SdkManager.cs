// Stand-in support shared by the SDK stand-ins: the base of an SDK's manager, the object its native side calls back.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of an SDK manager: a MonoBehaviour on a GameObject named after the manager class, which
/// receives the native side's callbacks by name (one string argument each) and raises the SDK's
/// static events. The host answers with e.g. "send EtceteraAndroidManager alertButtonClicked OK".
/// </summary>
public abstract class SdkManager<T> : MonoBehaviour where T : SdkManager<T>
{
	private static T instance;

	/// <summary>
	/// The live manager; one is created on first use when the scene has none.
	/// </summary>
	public static T Instance
	{
		get
		{
			if ((Object)instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			if ((Object)instance == null)
			{
				instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Names the object after the manager class, the name the native side sends to.
	/// </summary>
	protected virtual void Awake()
	{
		gameObject.name = typeof(T).Name;
	}
}

/// <summary>
/// The SDK stand-ins' static events as a whole.
/// </summary>
public static class SdkManagers
{
	/// <summary>
	/// Drops every listener of the SDK stand-ins' static events, as a fresh start of the app has none:
	/// a test calls it so that providers of an earlier test's destroyed scene hear nothing more.
	/// </summary>
	public static void DropListenersForTest()
	{
		foreach (System.Type type in typeof(SdkManagers).Assembly.GetTypes())
		{
			if (type.Namespace == "UnityEngine" || type.ContainsGenericParameters)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (typeof(System.Delegate).IsAssignableFrom(field.FieldType) && !field.IsInitOnly && !field.IsLiteral)
				{
					field.SetValue(null, null);
				}
			}
		}
	}
}
