// Stand-in for the Unity 4 engine, not Unity's code: the host side that the player drives. One frame is 1/60 of a
// game second: Start, the click (OnMouseUp), Update, coroutines, triggers (OnTriggerEnter), OnGUI, then the
// Destroy calls and the level load of that frame. A key goes down in the frame it is pressed (`down`), and is held
// while `key` names it. Callbacks are found by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> all = new List<GameObject>();
		public static readonly List<string> heard = new List<string>(), gui = new List<string>();
		public static string[] levels;
		public static Action<string> build;
		public static KeyCode? key, down;
		public static string typed = "", click;
		public static bool quit;
		internal static KeyCode? lastKey;
		internal static string next;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static double time;

		// The first scene: everything before it goes, and it gets no OnLevelWasLoaded.
		public static void Start(string level)
		{
			all.Clear();
			routines.Clear();
			touching.Clear();
			doomed.Clear();
			time = 0;
			Time.timeScale = 1;
			quit = false;
			key = down = lastKey = null;
			next = click = null;
			Load(level);
		}

		public static void Frame()
		{
			time += Time.timeScale / 60.0;
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			var clicked = click == null ? null : GameObject.Find(click);
			if (clicked) Send(clicked, "OnMouseUp");
			foreach (var b in Behaviours()) if (b.started && Live(b)) Call(b, "Update");
			foreach (var r in routines.ToArray())
			{
				if (r.until > time + 1e-6 && !r.owner.gameObject.destroyed) continue;
				routines.Remove(r);
				if (!r.owner.gameObject.destroyed) Run(r.owner, r.routine);
			}
			Triggers();
			gui.Clear();
			foreach (var b in Behaviours()) if (b.started && Live(b)) Call(b, "OnGUI");

			foreach (var g in doomed) Unlist(g, true);
			doomed.Clear();
			if (next != null)
			{
				foreach (var g in all.ToArray()) if (!Root(g).kept) Unlist(g, true);
				Load(next);
				next = null;
				foreach (var g in all.ToArray()) Send(g, "OnLevelWasLoaded", Application.loadedLevel);
			}
			lastKey = key;
			down = null;
			typed = "";
			click = null;
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
			catch (Exception e) { Debug.Log(e); }
		}

		// Takes an object and its children out of the scene: a prefab, or a destroyed object.
		public static GameObject Unlist(GameObject g, bool destroy = false)
		{
			g.destroyed |= destroy;
			all.Remove(g);
			foreach (var child in g.transform.children) Unlist(child.gameObject, destroy);
			return g;
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			var g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			if (parent) g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localScale = original.transform.localScale;
			foreach (var c in original.components)
			{
				var copy = c.Copy();
				copy.gameObject = g;
				g.components.Add(copy);
			}
			foreach (var child in original.transform.children) Copy(child.gameObject, g.transform);
			return g;
		}

		static void Load(string level)
		{
			Application.loadedLevelName = level;
			Application.loadedLevel = Array.IndexOf(levels, level);
			build(level);
		}

		static GameObject Root(GameObject g) => g.transform.parent ? Root(g.transform.parent.gameObject) : g;
		static bool Live(Component c) => c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.destroyed;
		static List<MonoBehaviour> Behaviours() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		static void Triggers()
		{
			var boxes = all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y || Math.Abs(p.z - q.z) * 2 >= a.size.z + b.size.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
			touching = now;
		}

		static void Send(GameObject g, string message, params object[] args)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
		}

		// An exception in a callback goes to the log and the frame goes on, as in Unity.
		static void Call(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}
	}
}
