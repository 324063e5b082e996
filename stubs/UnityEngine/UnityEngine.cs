// Stand-in for the Unity 4 engine (UnityEngine), not Unity's code: only the members the game's scripts call,
// written from those calls. The frame loop, scene loading, input, triggers and coroutines are in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the Unity engine types that the game's scripts use, backed by Engine's lists. A new
	/// GameObject joins the scene list at once, while destroy and level load only queue work that
	/// Engine does at the end of a frame.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject is queued here, so destroying a component does nothing, unlike Unity,
		/// which removes it.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject g) Engine.doomed.Add(g);
		}

		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

		/// <summary>
		/// The rotation is ignored, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Engine.Copy((GameObject)original, null);
			copy.transform.position = position;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component AddComponent(System.Type type)
		{
			var c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.all.Find(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.all.Find(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = new Vector3(0, 0, 1);

		public Transform parent
		{
			get => parentTransform;
			// This keeps the local position and leaves the child on its old parent's list, unlike
			// Unity, which keeps the world position and moves the child.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Vector3 position
		{
			// This adds local offsets only and ignores parent rotation and scale, unlike Unity.
			get => parent ? parent.position + localPosition : localPosition;
			set => localPosition = parent ? value - parent.position : value;
		}

		public Transform FindChild(string name) => children.Find(t => t.gameObject.name == name);
		public void Translate(Vector3 translation) => position += translation;

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			forward = new Vector3(d.x / d.magnitude, d.y / d.magnitude, d.z / d.magnitude);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Renderer : Component { }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class Collider : Component { }
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class TextMesh : Component { public string text = ""; }
	public class Light : Component { public float intensity = 1; }

	public class Animator : Component
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) => Engine.heard.Add(clip.name);
	}

	// Art and sound are blank placeholders that keep only their names.
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class GUISkin : Object { public GUIStyle label = new GUIStyle(); }
	public class GUIStyle { public TextAnchor alignment; public int fontSize; }
	public enum TextAnchor { MiddleCenter }

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		/// <summary>
		/// This is an exact comparison, unlike Unity, whose == treats nearly equal vectors as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			if (d.magnitude <= maxDistanceDelta) return target;
			var step = maxDistanceDelta / d.magnitude;
			return new Vector3(current.x + d.x * step, current.y + d.y * step, current.z + d.z * step);
		}
	}

	public enum KeyCode { Return, Tab, Escape, F1, Keypad1, Keypad3, Keypad4, Keypad5, Keypad6, Keypad8 }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.key == key;
		public static bool GetKeyDown(KeyCode key) => Engine.down == key;
		public static bool GetKeyUp(KeyCode key) => Engine.lastKey == key && Engine.key != key;
		public static string inputString => Engine.typed + (GetKeyDown(KeyCode.Return) ? "\n" : "");
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel;
		public static void LoadLevel(string name) => Engine.next = name;
		public static void Quit() => Engine.quit = true;
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static bool Button(Rect position, string text)
		{
			Engine.gui.Add("[" + text + "]");
			return text == Engine.click;
		}

		public static void Label(Rect position, string text) => Engine.gui.Add(text);
	}

	public static class Screen { public static int width = 800; }
	public static class Time { public static float timeScale = 1; }
	public static class Debug { public static void Log(object message) => System.Console.Error.WriteLine(message); }

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float value => (float)random.NextDouble();
	}
}
