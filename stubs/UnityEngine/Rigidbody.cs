// Stand-in for the Unity engine (UnityEngine): Rigidbody, a body that Physics moves by its velocity.
namespace UnityEngine
{
	/// <summary>
	/// A body that Physics.Simulate moves by its velocity each fixed step (no forces, gravity or collision response).
	/// </summary>
	public class Rigidbody : Component
	{
		/// <summary>
		/// Speed and direction in world units per second.
		/// </summary>
		public Vector3 velocity;

		/// <summary>
		/// A kinematic body is not moved by its velocity.
		/// </summary>
		public bool isKinematic;

		/// <summary>
		/// Kept for the callers; the stand-in integrates no gravity.
		/// </summary>
		public bool useGravity = true;

		/// <summary>
		/// Kept for the callers; the stand-in applies no drag.
		/// </summary>
		public float drag;

		/// <summary>
		/// Frozen axes: the FreezePosition flags stop movement along those axes.
		/// </summary>
		public RigidbodyConstraints constraints;

		/// <summary>
		/// The body's rotation: its transform's rotation.
		/// </summary>
		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		/// <summary>
		/// Moves the transform by velocity * step, except along frozen axes.
		/// </summary>
		internal void Integrate(float step)
		{
			if (isKinematic)
			{
				return;
			}
			Vector3 move = velocity * step;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
			{
				move.x = 0f;
			}
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
			{
				move.y = 0f;
			}
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
			{
				move.z = 0f;
			}
			if (move != Vector3.zero)
			{
				transform.position = transform.position + move;
			}
		}
	}
}
