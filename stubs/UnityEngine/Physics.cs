// Stand-in for the Unity engine (UnityEngine): Physics, Collision and ContactPoint.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Plain physics over collider bounds: bodies move by their velocity, overlaps send collision and trigger
	/// messages, raycasts hit bounds. No forces, no gravity, no collision response.
	/// </summary>
	public static class Physics
	{
		/// <summary>
		/// The mask Raycast uses when none is given: every layer but "Ignore Raycast" (2).
		/// </summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		private static readonly bool[,] ignoredLayers = new bool[32, 32];
		private static Dictionary<ColliderPair, bool> contacts = new Dictionary<ColliderPair, bool>();
		private static readonly Dictionary<string, MethodInfo> handlers = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Makes colliders on the two layers pass through each other (no messages) or collide again.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
			{
				Debug.LogError("IgnoreLayerCollision: layer numbers must be between 0 and 31 (got " + layer1 + ", " + layer2 + ")");
				return;
			}
			ignoredLayers[layer1, layer2] = ignore;
			ignoredLayers[layer2, layer1] = ignore;
		}

		/// <summary>
		/// Makes colliders on the two layers pass through each other.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			IgnoreLayerCollision(layer1, layer2, true);
		}

		/// <summary>
		/// Nearest collider whose bounds the ray enters within maxDistance, on a layer of the mask
		/// (a collider whose bounds hold the origin is not hit, as in Unity).
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider collider in LiveColliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				float distance;
				if (Enter(ray, collider.bounds, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance))
				{
					found = true;
					hitInfo.collider = collider;
					hitInfo.distance = distance;
					hitInfo.point = ray.GetPoint(distance);
				}
			}
			return found;
		}

		/// <summary>
		/// Raycast against every layer but "Ignore Raycast".
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		/// <summary>
		/// Engine side (called by PlayerLoop once per fixed step): moves every non-kinematic Rigidbody by
		/// velocity * step, then sends OnCollisionEnter/OnCollisionExit or OnTriggerEnter/OnTriggerStay for the
		/// overlapping bounds of enabled colliders on active objects, in pairs where at least one has a Rigidbody.
		/// </summary>
		internal static void Simulate(float fixedStep)
		{
			foreach (Object found in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody body = (Rigidbody)found;
				if (body != null && body.gameObject.activeInHierarchy)
				{
					body.Integrate(fixedStep);
				}
			}

			List<Collider> colliders = LiveColliders();
			Bounds[] boxes = new Bounds[colliders.Count];
			Rigidbody[] bodies = new Rigidbody[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
			{
				boxes[i] = colliders[i].bounds;
				bodies[i] = colliders[i].attachedRigidbody;
			}

			Dictionary<ColliderPair, bool> current = new Dictionary<ColliderPair, bool>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((bodies[i] == null && bodies[j] == null) || (bodies[i] != null && bodies[i] == bodies[j]))
					{
						continue;
					}
					if (ignoredLayers[a.gameObject.layer, b.gameObject.layer] || !boxes[i].Intersects(boxes[j]))
					{
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					ColliderPair key = new ColliderPair(a, b);
					current[key] = trigger;
					bool touching = contacts.ContainsKey(key);
					if (trigger)
					{
						string message = touching ? "OnTriggerStay" : "OnTriggerEnter";
						messages.Add(() => SendPair(message, a, b, (self, other) => other));
					}
					else if (!touching)
					{
						Vector3 point = (Bounds.Max(boxes[i].min, boxes[j].min) + Bounds.Min(boxes[i].max, boxes[j].max)) * 0.5f;
						messages.Add(() => SendPair("OnCollisionEnter", a, b, (self, other) => new Collision(other, point)));
					}
				}
			}

			foreach (KeyValuePair<ColliderPair, bool> old in contacts)
			{
				Collider a = old.Key.a, b = old.Key.b;
				if (!old.Value && !current.ContainsKey(old.Key) && IsLive(a) && IsLive(b))
				{
					messages.Add(() => SendPair("OnCollisionExit", a, b, (self, other) => new Collision(other, null)));
				}
			}
			contacts = current;

			foreach (Action send in messages)
			{
				send();
			}
		}

		/// <summary>
		/// Engine side (PlayerLoop.Reset): forgets contacts and ignored layer pairs.
		/// </summary>
		internal static void ResetState()
		{
			contacts.Clear();
			Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
		}

		private static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object found in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider collider = (Collider)found;
				if (IsLive(collider))
				{
					list.Add(collider);
				}
			}
			return list;
		}

		private static bool IsLive(Collider collider)
		{
			return collider != null && collider.enabled && collider.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Distance along the ray to where it enters the box (slab test); false when it misses, points away
		/// or starts inside.
		/// </summary>
		private static bool Enter(Ray ray, Bounds box, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 lo = box.min, hi = box.max, o = ray.origin, d = ray.direction;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(d[axis]) < 1e-8f)
				{
					if (o[axis] < lo[axis] || o[axis] > hi[axis])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0f;
		}

		/// <summary>
		/// Sends the message to each side about the other: to the collider's GameObject and, when different,
		/// to its Rigidbody's GameObject.
		/// </summary>
		private static void SendPair(string message, Collider a, Collider b, Func<Collider, Collider, object> argument)
		{
			SendToSide(message, a, argument(a, b));
			SendToSide(message, b, argument(b, a));
		}

		private static void SendToSide(string message, Collider self, object argument)
		{
			if (self == null)
			{
				return;
			}
			GameObject first = self.gameObject;
			Send(first, message, argument);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != first)
			{
				Send(body.gameObject, message, argument);
			}
		}

		/// <summary>
		/// Calls the named method, public or not, with the argument (or with none if it takes none) on every
		/// MonoBehaviour of the GameObject, disabled ones included, as Unity does for physics messages.
		/// </summary>
		private static void Send(GameObject target, string message, object argument)
		{
			if (target == null)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				if (behaviour == null)
				{
					continue;
				}
				MethodInfo method = FindHandler(behaviour.GetType(), message, argument.GetType());
				if (method == null)
				{
					continue;
				}
				try
				{
					method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { argument });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException.ToString());
				}
			}
		}

		private static MethodInfo FindHandler(Type type, string message, Type argumentType)
		{
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo method;
			if (handlers.TryGetValue(key, out method))
			{
				return method;
			}
			for (Type t = type; t != null && method == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name != message)
					{
						continue;
					}
					ParameterInfo[] parameters = candidate.GetParameters();
					if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(argumentType))
					{
						method = candidate;
						break;
					}
					if (parameters.Length == 0)
					{
						method = candidate;
					}
				}
			}
			handlers[key] = method;
			return method;
		}

		/// <summary>
		/// Two colliders, compared by reference and in either order.
		/// </summary>
		private struct ColliderPair : IEquatable<ColliderPair>
		{
			public readonly Collider a;
			public readonly Collider b;

			public ColliderPair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(ColliderPair other)
			{
				return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b)) || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
			}

			public override bool Equals(object obj)
			{
				return obj is ColliderPair && Equals((ColliderPair)obj);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}
	}

	/// <summary>
	/// What a collision message reports about the other side.
	/// </summary>
	public class Collision
	{
		/// <summary>
		/// Describes a collision with the other collider, touching at the point (null for none, as on exit).
		/// </summary>
		internal Collision(Collider other, Vector3? point)
		{
			collider = other;
			rigidbody = other.attachedRigidbody;
			contacts = point.HasValue ? new ContactPoint[] { new ContactPoint(point.Value) } : new ContactPoint[0];
		}

		/// <summary>The other collider.</summary>
		public Collider collider { get; private set; }

		/// <summary>The other collider's Rigidbody, or null.</summary>
		public Rigidbody rigidbody { get; private set; }

		/// <summary>The other Rigidbody's GameObject, or the other collider's when it has no Rigidbody.</summary>
		public GameObject gameObject
		{
			get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; }
		}

		/// <summary>The transform of gameObject.</summary>
		public Transform transform
		{
			get { return gameObject.transform; }
		}

		/// <summary>Where the bodies touch: the centre of the overlap of their bounds; empty on exit.</summary>
		public ContactPoint[] contacts { get; private set; }
	}

	/// <summary>
	/// One point of contact in a collision.
	/// </summary>
	public struct ContactPoint
	{
		internal ContactPoint(Vector3 point)
		{
			this.point = point;
		}

		/// <summary>The point, in world space.</summary>
		public Vector3 point { get; private set; }
	}
}
