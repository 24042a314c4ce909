// Stand-in for the Unity engine (UnityEngine): Mesh and MeshFilter (geometry data only, nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Vertex positions and colours, with their local bounds.
	/// </summary>
	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Color[] m_Colors = new Color[0];
		private Bounds m_Bounds;

		/// <summary>
		/// Vertex positions (a copy); setting them recalculates the bounds, as in Unity.
		/// </summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		/// <summary>
		/// Vertex colours (a copy); empty when the mesh has none.
		/// </summary>
		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		/// <summary>
		/// Local box around the vertices.
		/// </summary>
		public Bounds bounds
		{
			get { return m_Bounds; }
		}

		private void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++)
			{
				b.Encapsulate(m_Vertices[i]);
			}
			m_Bounds = b;
		}
	}

	/// <summary>
	/// Holds the mesh of its GameObject.
	/// </summary>
	public class MeshFilter : Component
	{
		/// <summary>
		/// The mesh, shared with whoever else holds it.
		/// </summary>
		public Mesh sharedMesh { get; set; }
	}
}
