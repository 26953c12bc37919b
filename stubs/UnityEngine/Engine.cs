// Stand-in for the Unity engine (UnityEngine): the host side that Unity itself would be. Engine
// registers and loads scenes, runs frames and their messages, and hands the host what was drawn;
// Time, Application, Screen, Debug and AudioSettings are the engine's plain state. It is no engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Component> pendingAwake;
		static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string levelToLoad;

		/// <summary>The Repaint pass's text, from the last frame.</summary>
		public static List<string> ScreenText = new List<string>();
		/// <summary>Every message that Debug printed.</summary>
		public static List<string> Log = new List<string>();
		public static bool QuitRequested { get; set; }
		public static string LoadedScene { get; private set; }

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Loads a scene at once: the old objects are destroyed, the builder runs, then
		/// every component it made on an active object awakes, in the order made.</summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			Time.timeSinceLevelLoad = 0;
			LoadedScene = name;
			pendingAwake = new List<Component>();
			try { builder(); }
			finally
			{
				// Each component on an object that the scene holds active awakes, even where an
				// earlier Awake deactivates it.
				List<Component> made = pendingAwake.FindAll(c => c.gameObject.activeInHierarchy && !c.gameObject.isAsset);
				pendingAwake = null;
				foreach (Component c in made) if (!c.destroyed) Awake(c);
			}
		}

		/// <summary>Takes a game object out of the scene, to serve as a prefab for Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			return go;
		}

		/// <summary>Active game objects, in the order made.</summary>
		public static GameObject[] Objects()
		{
			return objects.Where(go => go.activeInHierarchy).ToArray();
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.BeginFrame();
			StartNew();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1E-04)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Send("FixedUpdate");
			}
			StartNew();
			Send("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner == null) coroutines.Remove(co);
				else if (co.owner.gameObject.activeInHierarchy && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime - 1E-04) Resume(co);
			}
			foreach (Event e in Input.TakeEvents())
			{
				Event.current = e;
				Send("OnGUI");
			}
			ScreenText.Clear();
			Event.current = new Event { type = EventType.Repaint, mousePosition = Input.pointer };
			Send("OnGUI");
			Input.EndFrame();
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		// Start comes before a component's first FixedUpdate and Update.
		static void StartNew()
		{
			foreach (Component c in ActiveComponents(true))
			{
				if (!c.started && !c.destroyed)
				{
					c.started = true;
					Message(c, "Start");
				}
			}
		}

		/// <summary>Calls OnDrawGizmos on every active component and returns what they drew.</summary>
		public static List<string> DrawGizmos()
		{
			Gizmos.drawn.Clear();
			Send("OnDrawGizmos");
			return new List<string>(Gizmos.drawn);
		}

		// Host input: keys and buttons by Unity's names ("space", "mouse 0"), the pointer, mouse
		// axes for the next frame, a touch and the gyro's attitude.
		public static void SetKey(string name, bool down) { Input.SetKey(name, down); }
		public static void SetPointer(float x, float y) { Input.SetPointer(x, y); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Touch() { Input.touchBegan = true; }
		public static void SetGyro(Quaternion attitude) { Input.gyro.attitude = attitude; }

		internal static IEnumerable<Component> ActiveComponents(bool awokenOnly)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && (c.awoken || !awokenOnly)) yield return c;
				}
			}
		}

		static void Send(string message)
		{
			foreach (Component c in ActiveComponents(true)) if (!c.destroyed && c.gameObject.activeInHierarchy) Message(c, message);
		}

		static object Message(Component c, string message)
		{
			Type type = c.GetType();
			string key = type.FullName + ":" + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Added(Component c)
		{
			Message(c, "OnValidate");
			if (pendingAwake != null) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy && !c.gameObject.isAsset) Awake(c);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Message(c, "Awake");
		}

		internal static void Activated(GameObject go)
		{
			if (pendingAwake != null || go.isAsset) return;
			foreach (Component c in go.components.ToArray()) if (c.gameObject.activeInHierarchy) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeInHierarchy) Activated(child.gameObject);
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.isActive = original.isActive;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = (Component)c.ShallowCopy();
				clone.awoken = clone.started = false;
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			if (parent == null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(copy, tree);
				if (pendingAwake != null) foreach (GameObject g in tree) pendingAwake.AddRange(g.components);
				else if (copy.activeInHierarchy) Activated(copy);
			}
			return copy;
		}

		internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) if (c.awoken) Message(c, "OnDestroy");
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (component != null)
			{
				if (component.awoken) Message(component, "OnDestroy");
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else o.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				coroutines.Remove(co);
				return;
			}
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeTime = Time.time + (wait != null ? wait.seconds : 0);
			co.resumeFrame = Time.frameCount + 1;
		}
	}

	public static class Time
	{
		/// <summary>
		/// In this stub every frame lasts exactly 1/60 second. Unity measures each frame, so
		/// deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		/// <summary>
		/// A constant here that scripts cannot read or change. In Unity, Time.fixedDeltaTime is a
		/// public property that scripts may set.
		/// </summary>
		internal const float fixedDeltaTime = 0.02f;
		internal static float fixedTime;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// dspTime simply follows Time.time here. Unity counts it from the audio output's samples,
	/// independent of the game clock.
	/// </summary>
	public static class AudioSettings
	{
		/// <summary>The audio clock: the game time in seconds.</summary>
		public static double dspTime { get { return Time.time; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always true in this stub. In Unity it is false when the editor is not in play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		/// <summary>The host stops after this frame.</summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Only a stored flag in this stub. In Unity, setting lockCursor hides the cursor and locks
		/// it to the game view.
		/// </summary>
		public static bool lockCursor;
	}

	public static class Debug
	{
		public static void Log(object message) { Print("", message); }
		public static void LogWarning(object message) { Print("Warning: ", message); }
		public static void LogError(object message) { Print("Error: ", message); }

		static void Print(string prefix, object message)
		{
			string text = prefix + (message == null ? "Null" : message.ToString());
			Engine.Log.Add(text);
			Console.WriteLine(text);
		}
	}
}
