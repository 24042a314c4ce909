// Stand-in for the MdotM SDK (Android binding): the event listener component the provider adds; it does nothing here.
using UnityEngine;

/// <summary>
/// The SDK's optional listener object; the provider only adds it to a GameObject.
/// </summary>
public class MdotMAndroidEventListener : MonoBehaviour
{
}
