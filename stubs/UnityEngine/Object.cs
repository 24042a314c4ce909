// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object (fake-null, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine owns. Once destroyed, an object compares equal to null and converts to false, as in Unity.
	/// </summary>
	public class Object
	{
		private string objectName = "";

		/// <summary>Set when the object has been destroyed.</summary>
		internal bool destroyed;

		/// <summary>
		/// The object's name (a component answers its GameObject's name).
		/// </summary>
		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value;
		}

		/// <summary>
		/// True when o is null or destroyed.
		/// </summary>
		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		/// <summary>
		/// Equal when both are the same object, or both are null or destroyed.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		/// <summary>
		/// The negation of ==.
		/// </summary>
		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// False when the object is null or destroyed.
		/// </summary>
		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		/// <summary>
		/// Same rule as ==.
		/// </summary>
		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		/// <summary>
		/// Identity hash.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// "name (Type)", as Unity prints it.
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>
		/// Clones original: a GameObject with its children and components (field values copied, references into the
		/// copied hierarchy pointing at the copies); a component clones its GameObject and returns the copy of itself.
		/// The copies get Awake and OnEnable like new objects.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject || original is Component)
			{
				GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
				return CloneLive(original, source, source.transform.position, source.transform.rotation);
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>
		/// Clones original (see Instantiate(Object)) and places the copy at position with rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject || original is Component)
			{
				GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
				return CloneLive(original, source, position, rotation);
			}
			return Instantiate(original);
		}

		/// <summary>
		/// Destroys obj at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>
		/// Destroys obj t seconds (scaled time) from now, at the end of that frame.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
			{
				PlayerLoop.ScheduleDestroy(obj, t);
			}
		}

		/// <summary>
		/// Destroys obj at once.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
			{
				PlayerLoop.DestroyNow(obj);
			}
		}

		/// <summary>
		/// Keeps the object's GameObject when a level is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.dontDestroyOnLoad = true;
			}
		}

		/// <summary>
		/// The first live, active object of that type, or null.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// The first live, active object of type T, or null.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>
		/// Every live object of that type on an active GameObject; the array's element type is type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		/// <summary>
		/// Clones source's hierarchy into live objects, places the copy, wakes it, and returns the copy of original.
		/// </summary>
		private static Object CloneLive(Object original, GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject root = CloneTree(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			root.transform.localScale = source.transform.localScale;
			foreach (Component[] pair in pairs)
			{
				CopyFields(pair[0], pair[1], map);
			}
			PlayerLoop.AddLive(root);
			return (Object)map[original];
		}

		/// <summary>
		/// Copies one GameObject and its children (not yet live), recording original → copy in map.
		/// </summary>
		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.SetParentRaw(parent);
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = copy.Attach(c.GetType());
				if (c is Behaviour)
				{
					((Behaviour)cc).isEnabled = ((Behaviour)c).isEnabled;
				}
				map[c] = cc;
				pairs.Add(new Component[] { c, cc });
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				CloneTree(source.transform.GetChild(i).gameObject, copy.transform, map, pairs);
			}
			return copy;
		}

		/// <summary>
		/// Copies every instance field declared below the engine's base classes (delegates excepted: events are not copied).
		/// </summary>
		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// The copy of value when it was cloned; arrays and lists are copied with their elements mapped.
		/// </summary>
		private static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
