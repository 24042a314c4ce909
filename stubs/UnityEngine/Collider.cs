// Stand-in for the Unity engine (UnityEngine): Collider, BoxCollider, SphereCollider and CapsuleCollider.
namespace UnityEngine
{
	/// <summary>
	/// A shape that Physics tests by its world bounds (an axis-aligned box around the shape).
	/// </summary>
	public abstract class Collider : Component
	{
		/// <summary>
		/// Whether the collider takes part in physics and raycasts.
		/// </summary>
		public bool enabled = true;

		/// <summary>
		/// A trigger reports OnTriggerEnter/Stay instead of OnCollisionEnter/Exit.
		/// </summary>
		public bool isTrigger;

		/// <summary>
		/// World box around the shape, from the transform's position, rotation and lossy scale.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 center, extents;
				GetLocalBox(out center, out extents);
				return Bounds.FromLocal(transform, center, extents);
			}
		}

		/// <summary>
		/// The Rigidbody on this GameObject or the nearest parent that has one; null if none.
		/// </summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The shape's box in local space.
		/// </summary>
		internal abstract void GetLocalBox(out Vector3 center, out Vector3 extents);
	}

	/// <summary>
	/// A box collider.
	/// </summary>
	public class BoxCollider : Collider
	{
		/// <summary>Centre in local space.</summary>
		public Vector3 center = Vector3.zero;

		/// <summary>Size in local space.</summary>
		public Vector3 size = Vector3.one;

		internal override void GetLocalBox(out Vector3 c, out Vector3 extents)
		{
			c = center;
			extents = size * 0.5f;
		}
	}

	/// <summary>
	/// A sphere collider.
	/// </summary>
	public class SphereCollider : Collider
	{
		/// <summary>Centre in local space.</summary>
		public Vector3 center = Vector3.zero;

		/// <summary>Radius in local space.</summary>
		public float radius = 0.5f;

		internal override void GetLocalBox(out Vector3 c, out Vector3 extents)
		{
			c = center;
			extents = Vector3.one * radius;
		}
	}

	/// <summary>
	/// A capsule collider: a cylinder with half-sphere ends along one local axis.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		/// <summary>Centre in local space.</summary>
		public Vector3 center = Vector3.zero;

		/// <summary>Radius of the cylinder and the end caps.</summary>
		public float radius = 0.5f;

		/// <summary>Total length along the axis, caps included.</summary>
		public float height = 2f;

		/// <summary>Axis of the capsule: 0 = X, 1 = Y, 2 = Z.</summary>
		public int direction = 1;

		internal override void GetLocalBox(out Vector3 c, out Vector3 extents)
		{
			c = center;
			extents = Vector3.one * radius;
			extents[direction] = System.Math.Max(height * 0.5f, radius);
		}
	}
}
