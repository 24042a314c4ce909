// Stand-in for the Unity engine (UnityEngine): Transform, position, rotation, scale and parenting.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Where an object is: local position, rotation and scale relative to the parent; world values go through the
	/// parents' transforms. Enumerating a Transform yields its children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Vector3 m_localPosition = new Vector3(0f, 0f, 0f);
		private Quaternion m_localRotation = new Quaternion(0f, 0f, 0f, 1f);
		private Vector3 m_localScale = new Vector3(1f, 1f, 1f);
		private Transform m_parent;

		/// <summary>The children in order.</summary>
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Position relative to the parent.</summary>
		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		/// <summary>Rotation relative to the parent.</summary>
		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		/// <summary>Scale relative to the parent.</summary>
		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		/// <summary>Position in the world.</summary>
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		/// <summary>Rotation in the world.</summary>
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		/// <summary>Scale in the world (the product of the local scales; rotation ignored).</summary>
		public Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		/// <summary>
		/// The parent, or null at the root. Setting it keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent))
				{
					return;
				}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = m_parent == null ? new Vector3(1f, 1f, 1f) : m_parent.lossyScale;
				m_localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
				PlayerLoop.RefreshActive(gameObject);
			}
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		/// <summary>
		/// Moves this transform under newParent (null: the root) without touching the local values.
		/// </summary>
		internal void SetParentRaw(Transform newParent)
		{
			if (m_parent != null)
			{
				m_parent.children.Remove(this);
			}
			m_parent = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}

		/// <summary>Number of children.</summary>
		public int childCount
		{
			get { return children.Count; }
		}

		/// <summary>
		/// Number of children (the Unity 3 method).
		/// </summary>
		public int GetChildCount()
		{
			return children.Count;
		}

		/// <summary>
		/// The child at index.
		/// </summary>
		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Moves by translation along this transform's own axes.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		/// <summary>
		/// The world position of a point given in this transform's local space.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, point);
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		/// <summary>
		/// The local-space point of a world position.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = m_parent == null ? position : m_parent.InverseTransformPoint(position);
			Vector3 q = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Divide(q.x, m_localScale.x), Divide(q.y, m_localScale.y), Divide(q.z, m_localScale.z));
		}

		/// <summary>
		/// The children, in order (read by index, as Unity does).
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
			{
				yield return children[i];
			}
		}
	}
}
