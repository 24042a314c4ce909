using UnityEngine;

/// <summary>
/// MonoBehaviour that stores its transform, game object, collider, rigidbody and renderer once in
/// Awake, so subclasses read them without a component lookup each time.
/// </summary>
public class StoringMonoBehaviour : MonoBehaviour
{
	private Transform storedTransform;
	private GameObject storedGameObject;
	private Collider storedCollider;
	private Rigidbody storedRigidbody;
	private Renderer storedRenderer;

	/// <summary>
	/// The stored transform.
	/// </summary>
	public new Transform transform
	{
		get
		{
			if (storedTransform == null)
			{
				storedTransform = base.transform;
			}
			return storedTransform;
		}
	}

	/// <summary>
	/// The stored game object.
	/// </summary>
	public new GameObject gameObject
	{
		get
		{
			if (storedGameObject == null)
			{
				storedGameObject = base.gameObject;
			}
			return storedGameObject;
		}
	}

	/// <summary>
	/// The stored collider; looked up again while the object has none, so one added later is found.
	/// </summary>
	public new Collider collider
	{
		get
		{
			if (storedCollider == null)
			{
				storedCollider = base.collider;
			}
			return storedCollider;
		}
	}

	/// <summary>
	/// The stored rigidbody; looked up again while the object has none.
	/// </summary>
	public new Rigidbody rigidbody
	{
		get
		{
			if (storedRigidbody == null)
			{
				storedRigidbody = base.rigidbody;
			}
			return storedRigidbody;
		}
	}

	/// <summary>
	/// The stored renderer; looked up again while the object has none.
	/// </summary>
	public new Renderer renderer
	{
		get
		{
			if (storedRenderer == null)
			{
				storedRenderer = base.renderer;
			}
			return storedRenderer;
		}
	}

	/// <summary>
	/// Stores the components; subclasses call it first from their own Awake.
	/// </summary>
	protected virtual void Awake()
	{
		storedTransform = base.transform;
		storedGameObject = base.gameObject;
		storedCollider = base.collider;
		storedRigidbody = base.rigidbody;
		storedRenderer = base.renderer;
	}
}
