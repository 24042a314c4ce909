// Stand-in for the Unity engine (UnityEngine): Renderer and MeshRenderer (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Shows its GameObject: whether it is on, its material and its world bounds.
	/// </summary>
	public class Renderer : Component
	{
		private Material m_Material;

		/// <summary>
		/// Whether the object is drawn.
		/// </summary>
		public bool enabled = true;

		/// <summary>
		/// The renderer's material; one is made on first use when none was set.
		/// </summary>
		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		/// <summary>
		/// World box around the mesh of the GameObject's MeshFilter, or around a unit box when it has no mesh,
		/// placed by the transform.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter != null && filter.sharedMesh != null)
				{
					Bounds local = filter.sharedMesh.bounds;
					return Bounds.FromLocal(transform, local.center, local.extents);
				}
				return Bounds.FromLocal(transform, Vector3.zero, Vector3.one * 0.5f);
			}
		}
	}

	/// <summary>
	/// Renderer of a MeshFilter's mesh.
	/// </summary>
	public class MeshRenderer : Renderer
	{
	}
}
