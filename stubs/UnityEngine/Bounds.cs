// Stand-in for the Unity engine (UnityEngine): Bounds, an axis-aligned box.
namespace UnityEngine
{
	/// <summary>
	/// An axis-aligned box given by its centre and size.
	/// </summary>
	public struct Bounds
	{
		/// <summary>Centre of the box.</summary>
		public Vector3 center;
		/// <summary>Half the size.</summary>
		public Vector3 extents;

		/// <summary>
		/// Creates a box from its centre and total size.
		/// </summary>
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.extents = size * 0.5f;
		}

		/// <summary>Total size (twice the extents).</summary>
		public Vector3 size
		{
			get { return extents * 2f; }
			set { extents = value * 0.5f; }
		}

		/// <summary>Smallest corner.</summary>
		public Vector3 min { get { return center - extents; } }

		/// <summary>Largest corner.</summary>
		public Vector3 max { get { return center + extents; } }

		/// <summary>
		/// Grows the box to hold the point.
		/// </summary>
		public void Encapsulate(Vector3 point)
		{
			SetMinMax(Min(min, point), Max(max, point));
		}

		/// <summary>
		/// Grows the box to hold the other box.
		/// </summary>
		public void Encapsulate(Bounds other)
		{
			SetMinMax(Min(min, other.min), Max(max, other.max));
		}

		/// <summary>
		/// True when the boxes overlap or touch.
		/// </summary>
		public bool Intersects(Bounds other)
		{
			Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		private void SetMinMax(Vector3 lo, Vector3 hi)
		{
			extents = (hi - lo) * 0.5f;
			center = lo + extents;
		}

		/// <summary>
		/// The world box around a local box (centre, extents) placed by the transform's position, rotation and lossy scale.
		/// </summary>
		internal static Bounds FromLocal(Transform transform, Vector3 localCenter, Vector3 localExtents)
		{
			Vector3 position = transform.position;
			Quaternion rotation = transform.rotation;
			Vector3 scale = transform.lossyScale;
			Bounds result = new Bounds(position + rotation * Vector3.Scale(localCenter, scale), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = localCenter + new Vector3(
					(i & 1) == 0 ? -localExtents.x : localExtents.x,
					(i & 2) == 0 ? -localExtents.y : localExtents.y,
					(i & 4) == 0 ? -localExtents.z : localExtents.z);
				result.Encapsulate(position + rotation * Vector3.Scale(corner, scale));
			}
			return result;
		}

		internal static Vector3 Min(Vector3 a, Vector3 b)
		{
			return new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
		}

		internal static Vector3 Max(Vector3 a, Vector3 b)
		{
			return new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
		}

		/// <summary>
		/// "Center: (…), Extents: (…)", as Unity prints it.
		/// </summary>
		public override string ToString()
		{
			return "Center: " + center + ", Extents: " + extents;
		}
	}
}
