// Stand-in for the Unity engine (UnityEngine): GameObject, the holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An object of the scene: a Transform plus components. A new GameObject is live (in the scene) and active.
	/// </summary>
	public sealed class GameObject : Object
	{
		/// <summary>The components, the Transform first.</summary>
		internal readonly List<Component> components = new List<Component>();

		/// <summary>The object's own active flag (Unity 4's activeSelf).</summary>
		internal bool activeSelf = true;

		/// <summary>The activeInHierarchy value the loop last acted on (messages sent for it).</summary>
		internal bool activeState;

		/// <summary>In the scene (not an asset, not destroyed).</summary>
		internal bool live;

		/// <summary>Kept when a level is loaded.</summary>
		internal bool dontDestroyOnLoad;

		private readonly Transform m_transform;

		/// <summary>
		/// A live object named "New Game Object".
		/// </summary>
		public GameObject() : this("New Game Object", true)
		{
		}

		/// <summary>
		/// A live object with that name.
		/// </summary>
		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>
		/// A live object with that name and those components added in order.
		/// </summary>
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		/// <summary>
		/// An object with its Transform; registered in the scene when live is true (clones are registered later).
		/// </summary>
		internal GameObject(string name, bool live)
		{
			this.name = name;
			m_transform = (Transform)Attach(typeof(Transform));
			if (live)
			{
				PlayerLoop.AddLive(this);
			}
		}

		/// <summary>The object's Transform.</summary>
		public Transform transform
		{
			get { return m_transform; }
		}

		/// <summary>The object itself.</summary>
		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>The layer (0..31).</summary>
		public int layer { get; set; }

		/// <summary>The tag, "Untagged" by default.</summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// Active in the scene: set here and in every parent.
		/// </summary>
		public bool activeInHierarchy
		{
			get { return activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Reads activeInHierarchy; writing sets this object's own flag (children keep theirs), as Unity 4 does.
		/// </summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set
			{
				activeSelf = value;
				PlayerLoop.RefreshActive(this);
			}
		}

		/// <summary>
		/// Sets the active flag of this object and of all its descendants.
		/// </summary>
		public void SetActiveRecursively(bool state)
		{
			SetSelfTree(this, state);
			PlayerLoop.RefreshActive(this);
		}

		private static void SetSelfTree(GameObject go, bool state)
		{
			go.activeSelf = state;
			foreach (Transform child in go.m_transform.children)
			{
				SetSelfTree(child.gameObject, state);
			}
		}

		/// <summary>The Collider, or null.</summary>
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		/// <summary>The Rigidbody, or null.</summary>
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		/// <summary>The Renderer, or null.</summary>
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>
		/// Adds a component of type T; a script on an active object gets Awake and OnEnable at once.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds a component of that type, after the components its RequireComponent attributes name that are missing;
		/// a script on an active object gets Awake and OnEnable at once.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent requirement in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(requirement.required) == null)
				{
					AddComponent(requirement.required);
				}
			}
			Component c = Attach(componentType);
			if (activeState)
			{
				PlayerLoop.Wake(c);
			}
			return c;
		}

		/// <summary>
		/// Creates the component and adds it to the list (no message).
		/// </summary>
		internal Component Attach(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			if (live && c is MonoBehaviour)
			{
				PlayerLoop.scripts.Add((MonoBehaviour)c);
			}
			return c;
		}

		/// <summary>
		/// The first component of type T, or null.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// The first component of that type, or null.
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Every component of type T.
		/// </summary>
		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T)
				{
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// The first component of type T on this object or a descendant, depth first, on active objects only.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Every component of type T on this object and its descendants, depth first, on active objects only.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_transform.children)
			{
				Collect(child.gameObject, found);
			}
		}

		/// <summary>
		/// Calls the method of that name (public or not) with value on every script of this object (an error is
		/// logged when none has it); this is how native plugins call back.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && !script.destroyed)
				{
					received |= PlayerLoop.Send(script, methodName, value, true);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// The first active live object with that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}
}
