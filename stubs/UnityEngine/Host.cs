// A plain stand-in for the Unity engine, not the engine: the host's side (scenes in build order, the
// frame, the pointer, clicks) and the engine's global state that the scripts read and set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<(string name, Action build)> Scenes = new List<(string name, Action build)>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static int pending = -1;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject pointed;

		/// <summary>Replaces every object with the scene's, then wakes them.</summary>
		public static void Load(int index)
		{
			objects = new List<GameObject>();
			routines.Clear();
			touching.Clear();
			pointed = null;
			Application.loadedLevel = index;
			Scenes[index].build();
			foreach (GameObject o in objects.ToList())
				Send(o, "Awake", null);
		}

		/// <summary>Keeps a template out of the scene: it is neither updated nor found, only copied.</summary>
		public static void Prefab(GameObject template)
		{
			foreach (GameObject o in Tree(template))
				objects.Remove(o);
		}

		public static void Frame(ICollection<string> keys, float wheel)
		{
			Input.Set(keys, wheel);
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start", null);
				}
			List<Collider> colliders = Colliders();
			// Each overlapping pair of spheres gets OnTriggerEnter once in each direction, with no
			// trigger flag or Rigidbody needed and no stay or exit message, unlike Unity.
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
				{
					if (a == b || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						touching.Remove((a, b));
					else if (touching.Add((a, b)))
						Send(a.gameObject, "OnTriggerEnter", b);
				}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && Runs(b))
					Send(b, "Update", null);
			foreach (Component c in Live<Component>())
				if (Runs(c))
					c.Tick();
			foreach (var r in routines.ToList())
				if (r.wake <= Time.time && r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
					Resume(r.owner, r.routine);
				}
			foreach (GameObject o in destroyed)
			{
				if (o.transform.parent != null)
					o.transform.parent.children.Remove(o.transform);
				foreach (GameObject t in Tree(o))
					objects.Remove(t);
			}
			destroyed.Clear();
			if (pending >= 0)
			{
				int index = pending;
				pending = -1;
				Load(index);
			}
		}

		public static void Point(GameObject target)
		{
			if (pointed != null)
				Send(pointed, "OnMouseExit", null);
			pointed = target;
			if (target != null)
				Send(target, "OnMouseEnter", null);
		}

		public static void Click(Button button)
		{
			if (button.interactable && button.gameObject.activeInHierarchy)
				button.onClick.listeners?.Invoke();
		}

		internal static IEnumerable<GameObject> Tree(GameObject o)
		{
			return new[] { o }.Concat(o.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		internal static List<Collider> Colliders()
		{
			return Live<Collider>().Where(Runs).ToList();
		}

		static List<T> Live<T>()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static bool Runs(Component c)
		{
			return c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		/// <summary>Calls the method of that name on each script of the object, at any access level.</summary>
		internal static void Send(GameObject o, string methodName, object value)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				Send(b, methodName, value);
		}

		static void Send(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>Copies an object with its children and components, their public fields copied.</summary>
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(n, f.GetValue(c));
				n.gameObject = copy;
				copy.components.Add(n);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index)
		{
			Host.pending = index;
		}

		public static void LoadLevel(string name)
		{
			// An unknown name gives -1, so nothing loads and nothing is reported; Unity logs an
			// error.
			Host.pending = Host.Scenes.FindIndex(s => s.name == name);
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		/// <summary>
		/// A fixed 0.02 s per frame, scaled by timeScale; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static float wheel;

		internal static void Set(ICollection<string> keys, float scroll)
		{
			before = held;
			held = new HashSet<string>(keys);
			wheel = scroll;
		}

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return held.Contains(name) && !before.Contains(name); }
		public static bool GetMouseButton(int button) { return GetKey("mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse" + button); }
		/// <summary>
		/// Only Fire1 exists, as the left mouse button; other names give false, where Unity throws
		/// for a button that is not set up.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		/// <summary>
		/// Kept in memory only and lost when the process ends, unlike Unity's saved preferences.
		/// </summary>
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Low", "Medium", "High", "Ultra" };
		static int level;

		public static int GetQualityLevel() { return level; }
		public static void IncreaseLevel() { level = Math.Min(level + 1, names.Length - 1); }
		public static void DecreaseLevel() { level = Math.Max(level - 1, 0); }
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}
}
