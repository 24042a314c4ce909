// Stand-in for the Unity engine (UnityEngine): small enums used by the scripts and other stand-ins.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Axes along which a Rigidbody may not move or turn (Unity's values).
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints
	{
		/// <summary>Nothing frozen.</summary>
		None = 0,
		/// <summary>No movement along X.</summary>
		FreezePositionX = 2,
		/// <summary>No movement along Y.</summary>
		FreezePositionY = 4,
		/// <summary>No movement along Z.</summary>
		FreezePositionZ = 8,
		/// <summary>No turning about X.</summary>
		FreezeRotationX = 16,
		/// <summary>No turning about Y.</summary>
		FreezeRotationY = 32,
		/// <summary>No turning about Z.</summary>
		FreezeRotationZ = 64,
		/// <summary>No movement.</summary>
		FreezePosition = 14,
		/// <summary>No turning.</summary>
		FreezeRotation = 112,
		/// <summary>Neither.</summary>
		FreezeAll = 126
	}
}
