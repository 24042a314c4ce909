// Stand-in for the AdBuddiz SDK: the listener component the provider adds; it does nothing here.
using UnityEngine;

/// <summary>
/// The SDK's listener object; the provider only adds it to a GameObject.
/// </summary>
public class AdBuddizListener : MonoBehaviour
{
}
