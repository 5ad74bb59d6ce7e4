// Stand-in for the Unity engine (UnityEngine): objects, components, frames, coroutines, Invoke and
// scene loads, with the host's side (Host) that example/ and tests/ drive. Written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T[] FindObjectsOfType<T>() { return Host.Active.SelectMany(g => g.GetComponents<T>()).ToArray(); }
		public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static void DontDestroyOnLoad(GameObject target) { target.kept = true; }
		/// <summary>
		/// Builds a new object from the view file named after the original instead of copying it,
		/// as Unity does. The copy also keeps that name, without Unity's "(Clone)".
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Resources.Build(original.name); }
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public readonly Transform transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (inScene) Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Awake runs at once, Start before the first Update.
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// Awake runs here even if the object is inactive; Unity waits until the object is
			// first active.
			Host.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// Only sets the flag; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

		internal void Destroy()
		{
			destroyed = transform.destroyed = true;
			components.ForEach(c => c.destroyed = true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	/// <summary>
	/// There is no enabled flag, unlike Unity's Behaviour, so a component can't be switched off on
	/// its own.
	/// </summary>
	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }

		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain value: unlike Unity, moving a parent does not move its children.
		/// </summary>
		public Vector3 position;
		public Transform parent;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode pressed;
		public static bool GetKeyDown(KeyCode key) { return key == pressed; }
	}

	public static class Time
	{
		/// <summary>
		/// Grows by FrameTime each Frame, rather than with the wall clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// A settable field that starts as reachable; Unity's is read-only and reports the device's
		/// network.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName;
		// Set by Quit; the host's run ends.
		public static bool hasQuit;
		internal static string levelToLoad;

		// The load happens at the end of the frame, as in Unity.
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { Debug.Log("Application.Quit"); hasQuit = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	/// <summary>
	/// The host's side: builds the scenes, runs frames, presses keys, lists the objects.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.05f;
		public static Action<string> buildScene;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
		}

		public static IEnumerable<GameObject> Active { get { return objects.Where(g => g.activeInHierarchy); } }

		public static Type FindType(string name) { return typeof(Object).Assembly.GetTypes().First(t => t.Name == name); }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime) Frame();
		}

		public static void Press(KeyCode key)
		{
			Input.pressed = key;
			Frame();
			Input.pressed = KeyCode.None;
		}

		public static void Frame()
		{
			Time.realtimeSinceStartup += FrameTime;
			foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!m.started) {
					m.started = true;
					Call(m, "Start");
				}
				if (m.gameObject.activeInHierarchy) Call(m, "Update");
			}
			foreach (Routine r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.wait is float ? Time.realtimeSinceStartup >= (float)r.wait : !(r.wait is WWW) || ((WWW)r.wait).isDone) Step(r);
			}
			if (Application.levelToLoad != null) Load();
		}

		static void Load()
		{
			string name = Application.levelToLoad;
			Application.levelToLoad = null;
			foreach (GameObject g in objects.Where(o => !o.root.kept).ToList()) {
				g.Destroy();
				objects.Remove(g);
			}
			Debug.Log("LoadLevel " + name);
			Application.loadedLevelName = name;
			buildScene(name);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
		}

		// Runs the coroutine to its next wait: null waits a frame, a nested IEnumerator runs first.
		static void Step(Routine r)
		{
			try {
				while (r.stack.Count > 0) {
					IEnumerator e = r.stack.Peek();
					if (!e.MoveNext()) {
						r.stack.Pop();
					} else if (e.Current is IEnumerator) {
						r.stack.Push((IEnumerator)e.Current);
					} else {
						WaitForSeconds w = e.Current as WaitForSeconds;
						r.wait = w != null ? Time.realtimeSinceStartup + w.seconds : e.Current;
						return;
					}
				}
			} catch (Exception ex) {
				LogException(ex);
			}
			routines.Remove(r);
		}

		// An exception is logged and the game goes on, as in Unity.
		internal static void Call(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null) m.Invoke(target, null);
			} catch (Exception ex) {
				LogException(ex);
			}
		}

		static void LogException(Exception ex)
		{
			ex = ex.InnerException ?? ex;
			Debug.LogError(ex.GetType().Name + ": " + ex.Message);
		}
	}
}
