// Stand-in for the Unity engine: objects, components and the player loop that the menu's scripts
// run in. The example and the tests drive the loop through PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject is destroyed here, at once and with its children, and a component
		/// passed in is left alone; the engine also destroys components and delays destruction
		/// until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			(obj as GameObject)?.destroy();
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			all.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (transform != null && activeInHierarchy) PlayerLoop.activate(c, true);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) PlayerLoop.propagate(this, !was);
		}

		/// <summary>
		/// This stub matches the exact name only; the engine also walks a path when the name
		/// contains a slash.
		/// </summary>
		public static GameObject Find(string name) { return all.FirstOrDefault(go => go.activeInHierarchy && go.name == name); }

		internal void destroy()
		{
			if (activeInHierarchy) PlayerLoop.propagate(this, false);
			foreach (var child in transform.children.ToList()) child.gameObject.destroy();
			transform.parent = null;
			foreach (var c in components) c.destroyed = true;
			destroyed = true;
			PlayerLoop.routines.RemoveAll(r => r.owner.destroyed);
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// position and localPosition are separate fields that never update each other, unlike the
		/// engine, where one follows from the other and from the parents.
		/// </summary>
		public Vector3 position;
		public Vector3 localPosition;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		private bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				if (gameObject.activeInHierarchy && !value) PlayerLoop.activate(this, false);
				_enabled = value;
				if (gameObject.activeInHierarchy && value) PlayerLoop.activate(this, true);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.startCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { PlayerLoop.routines.RemoveAll(r => r.routine == routine); }
	}

	public class Coroutine { }

	public class WaitForEndOfFrame { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The host's side of the engine: frames, the back key, scene loading and quitting.
	/// </summary>
	public static class PlayerLoop
	{
		public const float frameTime = 0.02f;
		public static bool quit;
		public static List<Action> scenes = new List<Action>();
		internal static int pendingLevel = -1;
		internal static List<KeyCode> keys = new List<KeyCode>(), pressed = new List<KeyCode>();
		internal static List<Routine> routines = new List<Routine>();
		private static int frameCount;
		private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public object wait;
			public float until;
			public int frame;
		}

		public static void press(KeyCode key) { pressed.Add(key); }

		/// <summary>
		/// Start, Update, coroutines waiting for a frame or for seconds, those waiting for the end of
		/// the frame, then a scene that Application.LoadLevel asked for.
		/// </summary>
		public static void frame()
		{
			frameCount++;
			// Time moves a fixed 0.02 seconds each frame and ignores Time.timeScale, unlike the
			// engine, where Time.time and WaitForSeconds follow scaled real frame time.
			Time.time += frameTime;
			keys = pressed;
			pressed = new List<KeyCode>();
			var behaviours = GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => running(b) && !b.started))
			{
				b.started = true;
				send(b, "Start");
			}
			foreach (var b in behaviours.Where(running)) send(b, "Update");
			foreach (var r in routines.Where(r => !(r.wait is WaitForEndOfFrame) && r.frame < frameCount && Time.time >= r.until).ToList())
				if (routines.Contains(r)) step(r);
			foreach (var r in routines.Where(r => r.wait is WaitForEndOfFrame).ToList())
				if (routines.Contains(r)) step(r);
			keys.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (var go in GameObject.all.Where(go => go.transform.parent is null).ToList()) go.destroy();
				Application.loadedLevel = level;
				scenes[level]();
			}
		}

		static bool running(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner, routine = routine };
			routines.Add(r);
			step(r);
			return new Coroutine();
		}

		static void step(Routine r)
		{
			bool more = false;
			try { more = r.routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); }
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.routine.Current;
			r.frame = frameCount;
			r.until = r.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		internal static void propagate(GameObject go, bool active)
		{
			foreach (var c in go.components.ToList()) activate(c, active);
			foreach (var child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) propagate(child.gameObject, active);
		}

		/// <summary>
		/// Awake (once) and OnEnable when a behaviour becomes active; OnDisable, which also ends its
		/// coroutines, when it stops being active.
		/// </summary>
		internal static void activate(Component c, bool active)
		{
			var b = c as MonoBehaviour;
			if (b == null) return;
			if (active)
			{
				if (!b.awoken)
				{
					b.awoken = true;
					send(b, "Awake");
				}
				if (b.enabled) send(b, "OnEnable");
			}
			else if (b.enabled && b.awoken)
			{
				send(b, "OnDisable");
				routines.RemoveAll(r => r.owner == b && !b.gameObject.activeInHierarchy);
			}
		}

		static void send(MonoBehaviour b, string message)
		{
			string key = b.GetType().FullName + "." + message;
			if (!messages.TryGetValue(key, out var method))
			{
				for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			try { method?.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}
	}
}
