// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour, the bases of scripts.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject. Its name and tag are its GameObject's.
	/// </summary>
	public class Component : Object
	{
		/// <summary>The GameObject holding this component.</summary>
		internal GameObject owner;

		/// <summary>The GameObject holding this component.</summary>
		public GameObject gameObject
		{
			get { return owner; }
		}

		/// <summary>The GameObject's Transform.</summary>
		public Transform transform
		{
			get { return owner.transform; }
		}

		/// <summary>The GameObject's Collider, or null.</summary>
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		/// <summary>The GameObject's Rigidbody, or null.</summary>
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		/// <summary>The GameObject's Renderer, or null.</summary>
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>The GameObject's Camera, or null.</summary>
		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		/// <summary>The GameObject's AudioSource, or null.</summary>
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		/// <summary>The GameObject's tag.</summary>
		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		internal override string GetName()
		{
			return owner != null ? owner.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (owner != null)
			{
				owner.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		/// <summary>
		/// The first component of type T on the GameObject, or null.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		/// <summary>
		/// The first component of that type on the GameObject, or null.
		/// </summary>
		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		/// <summary>
		/// The first component of type T on the GameObject or a descendant (active objects only), or null.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			return owner.GetComponentInChildren<T>();
		}

		/// <summary>
		/// Every component of type T on the GameObject and its descendants (active objects only).
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return owner.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// A component that can be enabled and disabled.
	/// </summary>
	public class Behaviour : Component
	{
		/// <summary>The enabled flag, without messages.</summary>
		internal bool isEnabled = true;

		/// <summary>
		/// Enabled behaviours are updated; a change sends OnEnable or OnDisable to an awake script on an active object.
		/// </summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}

	/// <summary>
	/// The base of scripts: receives the engine's messages by name (Awake, Start, Update, ...) and runs coroutines
	/// and delayed calls.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Awake has been called.</summary>
		internal bool awoken;

		/// <summary>Start has been called.</summary>
		internal bool started;

		/// <summary>
		/// Starts a coroutine: runs it to its first yield now, then on by the loop.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartCoroutine(this, routine, null);
		}

		/// <summary>
		/// Starts the coroutine method of that name (public or not); StopCoroutine(methodName) stops it.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			return PlayerLoop.StartCoroutine(this, methodName, null, false);
		}

		/// <summary>
		/// Starts the coroutine method of that name with one argument.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return PlayerLoop.StartCoroutine(this, methodName, value, true);
		}

		/// <summary>
		/// Stops the coroutines of this script started by that method name.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			PlayerLoop.StopCoroutines(this, methodName);
		}

		/// <summary>
		/// Stops every coroutine of this script.
		/// </summary>
		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this, null);
		}

		/// <summary>
		/// Calls the method of that name (public or not) after time seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.Invoke(this, methodName, time);
		}

		/// <summary>
		/// Debug.Log.
		/// </summary>
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
