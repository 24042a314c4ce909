// Stand-in for the Unity engine (UnityEngine): the player loop that sends the engine's messages, plus the host's controls.
// Not a Unity API: the host program and the tests drive the engine through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's loop and the host's controls. One Frame: Start for new scripts, FixedUpdate and Physics.Simulate
	/// per fixed step, Update, Invoke calls, coroutines, After actions, LateUpdate, the OnGUI pass, then the
	/// destroys and a pending level load. Messages are called by name, public or not; an exception thrown by one is
	/// logged and the loop goes on. Time is simulated: each frame lasts frameTime of real time.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>Live GameObjects in creation order.</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>Scripts on live GameObjects in creation order.</summary>
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

		/// <summary>Prefabs by Resources path.</summary>
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Delayed> invokes = new List<Delayed>();
		private static readonly List<Delayed> afters = new List<Delayed>();
		private static readonly List<Delayed> destroys = new List<Delayed>();
		private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		private static bool inFrame;
		private static int pendingLevel = -1;
		private static int frame;
		private static double fixedAccumulator;

		/// <summary>
		/// Real (unscaled) length of one frame, 1/60 s by default.
		/// </summary>
		public static float frameTime { get; set; } = 1f / 60f;

		/// <summary>
		/// Destroys every object without messages, forgets scenes, prefabs, coroutines and delayed calls, and puts
		/// time, Input, Screen, Application, SystemInfo, GUI and Physics back to their start values. PlayerPrefs stay.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			scripts.Clear();
			prefabs.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			invokes.Clear();
			afters.Clear();
			destroys.Clear();
			scenes.Clear();
			inFrame = false;
			pendingLevel = -1;
			frame = 0;
			fixedAccumulator = 0;
			frameTime = 1f / 60f;
			Time.ResetState();
			Input.ResetState();
			Screen.width = 1280;
			Screen.height = 720;
			Application.ResetState();
			SystemInfo.deviceUniqueIdentifier = SystemInfo.DefaultDeviceId;
			GUI.ResetState();
			Physics.ResetState();
			Resources.projectRoot = null;
		}

		/// <summary>
		/// Runs one frame of frameTime real seconds (frameTime * Time.timeScale of game time).
		/// </summary>
		public static void Frame()
		{
			inFrame = true;
			try
			{
				frame++;
				Input.BeginFrame();
				float dt = frameTime * Time.timeScale;
				Time.Advance(frameTime, dt, frame == 1);
				RunStarts();
				fixedAccumulator += dt;
				while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
					Guard(() => Physics.Simulate(Time.fixedDeltaTime));
					Time.deltaTime = dt;
				}
				RunStarts();
				Broadcast("Update");
				RunInvokes();
				RunCoroutines();
				RunAfters();
				Broadcast("LateUpdate");
				GUI.BeginPass();
				Broadcast("OnGUI");
				GUI.EndPass();
				RunDestroys();
			}
			finally
			{
				inFrame = false;
			}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				DoLoadLevel(level);
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Runs frames until that much real (unscaled) time has passed.
		/// </summary>
		public static void Run(float seconds)
		{
			double end = Time.realTime + seconds;
			while (Time.realTime < end - 1e-6)
			{
				Frame();
			}
		}

		/// <summary>
		/// Runs action on the loop once that much real time has passed (SDK stand-ins report events this way).
		/// </summary>
		public static void After(float seconds, Action action)
		{
			afters.Add(new Delayed { due = Time.realTime + seconds, action = action });
		}

		/// <summary>
		/// Adds a scene: Application.LoadLevel(name), or LoadLevel(index) with index = registration order, calls build.
		/// </summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>
		/// Makes prefab (with its children) an asset that Resources.Load(resourcesPath) returns: out of the scene, no
		/// messages. Build it with its root inactive (active = false before adding scripts, children parented before
		/// theirs) so that no Awake runs on the asset; the root is made active here, so its clones start active.
		/// </summary>
		public static void RegisterPrefab(string resourcesPath, GameObject prefab)
		{
			prefab.transform.SetParentRaw(null);
			MakeAsset(prefab);
			prefab.activeSelf = true;
			prefabs[resourcesPath] = prefab;
		}

		private static void MakeAsset(GameObject go)
		{
			objects.Remove(go);
			go.live = false;
			go.activeState = false;
			foreach (Component c in go.components)
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null)
				{
					scripts.Remove(script);
					pendingStart.Remove(script);
					StopCoroutines(script, null);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				MakeAsset(child.gameObject);
			}
		}

		/// <summary>
		/// Sends OnApplicationPause(paused) to every script on an active object, as when the app goes to or comes back
		/// from the background.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.destroyed && script.awoken && script.owner.activeState)
				{
					Send(script, "OnApplicationPause", paused, true);
				}
			}
		}

		/// <summary>
		/// Number of the registered scene with that name, or -1.
		/// </summary>
		internal static int SceneIndex(string name)
		{
			return scenes.FindIndex(s => s.Key == name);
		}

		/// <summary>
		/// Loads the scene now, or at the end of the frame when called during one. OnLevelWasLoaded is sent after every
		/// load but the first, as Unity does not send it for the scene the player starts with.
		/// </summary>
		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (inFrame)
			{
				pendingLevel = index;
			}
			else
			{
				DoLoadLevel(index);
			}
		}

		private static void DoLoadLevel(int index)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			bool first = Application.loadedLevel < 0;
			Application.loadedLevel = index;
			Guard(scenes[index].Value);
			if (first)
			{
				return;
			}
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.destroyed && script.awoken && script.owner.activeState)
				{
					Send(script, "OnLevelWasLoaded", index, true);
				}
			}
		}

		/// <summary>
		/// Puts a new (or cloned) GameObject and its children in the scene and wakes the active ones.
		/// </summary>
		internal static void AddLive(GameObject root)
		{
			Register(root);
			RefreshActive(root);
		}

		private static void Register(GameObject go)
		{
			go.live = true;
			objects.Add(go);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour)
				{
					scripts.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Register(child.gameObject);
			}
		}

		/// <summary>
		/// Brings the messages of go and its descendants up to date with activeInHierarchy: Awake/OnEnable for those
		/// that became active, OnDisable (and their coroutines stopped) for those that became inactive.
		/// </summary>
		internal static void RefreshActive(GameObject go)
		{
			if (!go.live || go.destroyed)
			{
				return;
			}
			bool now = go.activeInHierarchy;
			if (now != go.activeState)
			{
				go.activeState = now;
				foreach (Component c in go.components.ToArray())
				{
					if (now)
					{
						Wake(c);
					}
					else
					{
						Sleep(c);
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				RefreshActive(child.gameObject);
			}
		}

		/// <summary>
		/// A script on an object that became active: Awake the first time (Start is then due), OnEnable if enabled.
		/// </summary>
		internal static void Wake(Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script == null || script.destroyed)
			{
				return;
			}
			if (!script.awoken)
			{
				script.awoken = true;
				pendingStart.Add(script);
				Send(script, "Awake", null, false);
			}
			if (script.isEnabled && !script.destroyed && script.owner.activeState)
			{
				Send(script, "OnEnable", null, false);
			}
		}

		private static void Sleep(Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script == null || script.destroyed || !script.awoken)
			{
				return;
			}
			if (script.isEnabled)
			{
				Send(script, "OnDisable", null, false);
			}
			StopCoroutines(script, null);
		}

		/// <summary>
		/// OnEnable or OnDisable after a change of Behaviour.enabled (awake scripts on active objects only).
		/// </summary>
		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour script = behaviour as MonoBehaviour;
			if (script != null && script.awoken && !script.destroyed && script.owner.activeState)
			{
				Send(script, script.isEnabled ? "OnEnable" : "OnDisable", null, false);
			}
		}

		/// <summary>
		/// Destroys obj at the end of the frame in which t seconds of game time have passed.
		/// </summary>
		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroys.Add(new Delayed { due = Time.gameTime + t, target = obj });
		}

		/// <summary>
		/// Destroys obj now: a GameObject with its children and components (OnDisable, OnDestroy), a component, or an asset.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				go.transform.SetParentRaw(null);
				DestroyTree(go);
			}
			else if (component is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (component != null)
			{
				DestroyComponent(component);
				component.owner.components.Remove(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				DestroyComponent(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			go.destroyed = true;
			go.live = false;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null)
			{
				if (script.awoken && script.isEnabled && script.owner.activeState)
				{
					Send(script, "OnDisable", null, false);
				}
				if (script.awoken)
				{
					Send(script, "OnDestroy", null, false);
				}
				StopCoroutines(script, null);
				scripts.Remove(script);
				pendingStart.Remove(script);
			}
			c.destroyed = true;
		}

		/// <summary>
		/// Calls the script's method of that name (the most derived one, public or not, taking no argument or one) with
		/// arg when it takes one. A method returning IEnumerator is started as a coroutine. False when there is no
		/// such method.
		/// </summary>
		internal static bool Send(MonoBehaviour script, string message, object arg, bool hasArg)
		{
			MethodInfo method = FindMethod(script.GetType(), message, hasArg);
			if (method == null)
			{
				return false;
			}
			object[] args = null;
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				if (arg != null && !type.IsInstanceOfType(arg))
				{
					Debug.LogError("Failed to call function " + message + " of class " + script.GetType().Name + ": the argument " + arg.GetType().Name + " is not a " + type.Name);
					return true;
				}
				args = new object[] { arg != null || !type.IsValueType ? arg : Activator.CreateInstance(type) };
			}
			try
			{
				IEnumerator routine = method.Invoke(script, args) as IEnumerator;
				if (routine != null)
				{
					StartCoroutine(script, routine, null);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name != name || m.IsGenericMethodDefinition || count > 1)
					{
						continue;
					}
					if (found == null || count == (withArg ? 1 : 0))
					{
						found = m;
					}
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>
		/// Starts a coroutine for script: runs it to its first yield now. methodName is kept for StopCoroutine.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour script, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = script, routine = routine, methodName = methodName };
			if (!script.owner.activeState)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + script.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>
		/// Starts the coroutine method of that name, public or not.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour script, string methodName, object arg, bool hasArg)
		{
			MethodInfo method = FindMethod(script.GetType(), methodName, hasArg);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)method.Invoke(script, method.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			return StartCoroutine(script, routine, methodName);
		}

		/// <summary>
		/// Stops the script's coroutines started by methodName (every one when null).
		/// </summary>
		internal static void StopCoroutines(MonoBehaviour script, string methodName)
		{
			foreach (Coroutine co in coroutines)
			{
				if (ReferenceEquals(co.owner, script) && (methodName == null || co.methodName == methodName))
				{
					co.done = true;
				}
			}
		}

		/// <summary>
		/// Resumes co until its next yield and notes what it waits for: a frame (null, numbers, anything else),
		/// WaitForSeconds in game time, another coroutine or IEnumerator (run as one), or a WWW.
		/// </summary>
		private static void Step(Coroutine co)
		{
			if (co.done)
			{
				return;
			}
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.done)
			{
				co.done = true;
				return;
			}
			object current = co.routine.Current;
			co.waitFor = null;
			co.resumeFrame = frame + 1;
			co.resumeTime = 0;
			if (current is WaitForSeconds)
			{
				co.resumeTime = Time.gameTime + ((WaitForSeconds)current).seconds;
			}
			else if (current is Coroutine)
			{
				co.waitFor = current;
			}
			else if (current is IEnumerator)
			{
				co.waitFor = StartCoroutine(co.owner, (IEnumerator)current, null);
			}
			else if (current is WWW)
			{
				co.waitFor = current;
			}
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				if (co.owner.destroyed)
				{
					co.done = true;
					continue;
				}
				bool ready;
				if (co.waitFor is Coroutine)
				{
					ready = ((Coroutine)co.waitFor).done;
				}
				else if (co.waitFor is WWW)
				{
					ready = ((WWW)co.waitFor).WaitUntilDone();
				}
				else
				{
					ready = frame >= co.resumeFrame && Time.gameTime >= co.resumeTime - 1e-6;
				}
				if (ready)
				{
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		/// <summary>
		/// Calls script's method of that name after time seconds of game time.
		/// </summary>
		internal static void Invoke(MonoBehaviour script, string methodName, float time)
		{
			invokes.Add(new Delayed { due = Time.gameTime + time, target = script, method = methodName });
		}

		private static void RunInvokes()
		{
			foreach (Delayed call in invokes.ToArray())
			{
				MonoBehaviour script = (MonoBehaviour)call.target;
				if (script.destroyed)
				{
					invokes.Remove(call);
				}
				else if (Time.gameTime >= call.due - 1e-6)
				{
					invokes.Remove(call);
					if (!Send(script, call.method, null, false))
					{
						Debug.LogError("Trying to Invoke method: " + script.GetType().Name + "." + call.method + " couldn't be called.");
					}
				}
			}
		}

		private static void RunAfters()
		{
			foreach (Delayed later in afters.ToArray())
			{
				if (Time.realTime >= later.due - 1e-6)
				{
					afters.Remove(later);
					Guard(later.action);
				}
			}
		}

		private static void RunDestroys()
		{
			foreach (Delayed d in destroys.ToArray())
			{
				if (Time.gameTime >= d.due - 1e-6)
				{
					destroys.Remove(d);
					DestroyNow(d.target);
				}
			}
		}

		private static void RunStarts()
		{
			foreach (MonoBehaviour script in pendingStart.ToArray())
			{
				if (script.destroyed)
				{
					pendingStart.Remove(script);
				}
				else if (script.isEnabled && script.owner.activeState)
				{
					pendingStart.Remove(script);
					script.started = true;
					Send(script, "Start", null, false);
				}
			}
		}

		/// <summary>
		/// Sends the message to every started, enabled script on an active object.
		/// </summary>
		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.destroyed && script.started && script.isEnabled && script.owner.activeState)
				{
					Send(script, message, null, false);
				}
			}
		}

		/// <summary>
		/// Runs action, logging an exception instead of letting it stop the loop.
		/// </summary>
		private static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		/// <summary>
		/// Something due at a time: an Invoke, an After action or a Destroy.
		/// </summary>
		private sealed class Delayed
		{
			public double due;
			public Object target;
			public string method;
			public Action action;
		}
	}
}
