// Stand-in for the Unity engine (UnityEngine): Ray and RaycastHit, for Physics.Raycast.
namespace UnityEngine
{
	/// <summary>
	/// A half-line from an origin along a unit direction.
	/// </summary>
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		/// <summary>
		/// Creates a ray; the direction is normalised.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		/// <summary>Start point.</summary>
		public Vector3 origin
		{
			get { return m_Origin; }
		}

		/// <summary>Unit direction.</summary>
		public Vector3 direction
		{
			get { return m_Direction; }
		}

		/// <summary>
		/// The point at that distance along the ray.
		/// </summary>
		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		/// <summary>
		/// "Origin: (…), Dir: (…)", as Unity prints it.
		/// </summary>
		public override string ToString()
		{
			return "Origin: " + m_Origin + ", Dir: " + m_Direction;
		}
	}

	/// <summary>
	/// What a raycast hit.
	/// </summary>
	public struct RaycastHit
	{
		/// <summary>The collider hit.</summary>
		public Collider collider { get; internal set; }

		/// <summary>Where the ray entered the collider's bounds.</summary>
		public Vector3 point { get; internal set; }

		/// <summary>Distance from the ray's origin to the point.</summary>
		public float distance { get; internal set; }
	}
}
