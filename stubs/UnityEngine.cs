// A plain stand-in for the Unity engine, not the engine: only the members that src/ and example/ call,
// with a frame loop (Engine) that a host drives. Written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// The copy's fields that point at the original's GameObject or components point at the copy's; arrays are copied.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			// Only the object's own components are copied, not its children, the rotation is
			// ignored, and the copy keeps the original's name. Unity copies the whole hierarchy,
			// applies the rotation and appends (Clone) to the name.
			var g = original as GameObject;
			var copy = (GameObject)g.MemberwiseClone();
			var map = new Dictionary<object, object> { [g] = copy };
			copy.components = g.components.Select(c => map[c] = c.MemberwiseClone()).Cast<Component>().ToList();
			foreach (var o in map.Values.ToList())
				for (var t = o.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(Engine.Flags | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(o);
						if (v is Array a) f.SetValue(o, a.Clone());
						else if (v != null && map.TryGetValue(v, out var w)) f.SetValue(o, w);
					}
			copy.transform.position = position;
			Engine.objects.Add(copy);
			Engine.Message(copy, "Awake", "OnEnable");
			return copy as T;
		}

		public static void Destroy(Object obj) {
			// The object leaves the scene at once and gets no OnDisable or OnDestroy here; Unity
			// waits until the end of the frame and calls both.
			var g = (GameObject)obj;
			Engine.objects.Remove(g);
			Engine.Stop(g);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		// A Transform added replaces the one the object has, as a RectTransform does.
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			if (c is Transform && components.Count > 0) components[0] = c;
			else components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			return Engine.objects.Where(g => g.activeInHierarchy && g.transform.IsUnder(transform)).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Deactivating calls no OnDisable in this stub, unlike Unity, which calls it on each
		/// enabled script.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) Engine.Message(this, "OnEnable");
			else Engine.Stop(this);
		}

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var c in components.ToList()) {
				var m = c.GetType().GetMethod(methodName, Engine.Flags);
				if (m == null) continue;
				received = true;
				if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { routine = routine, owner = this };
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, GetType().GetMethod(methodName, Engine.Flags), Engine.now + time));
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal double until;
		internal bool done;

		internal bool Ready => wait is Coroutine c ? c.done : Engine.now >= until - 1e-6;

		internal void Step() {
			if (!routine.MoveNext()) { done = true; return; }
			wait = routine.Current;
			until = Engine.now + (wait is WaitForSeconds w ? w.seconds : 0);
		}
	}

	// The frame loop a host drives: Load starts a scene, Frame runs one fixed step of game time.
	public static class Engine {
		const int rate = 60;
		public const float step = 1f / rate;
		public static List<GameObject> objects = new List<GameObject>();
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(MonoBehaviour owner, MethodInfo method, double at)> invokes = new List<(MonoBehaviour, MethodInfo, double)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static int frame;
		internal static double now => (double)frame / rate;

		public static void Load(IEnumerable<GameObject> scene) {
			objects = scene.ToList();
			routines.Clear();
			invokes.Clear();
			started.Clear();
			frame = 0;
			foreach (var g in objects.Where(g => g.activeInHierarchy).ToList()) Message(g, "Awake", "OnEnable");
		}

		public static void Frame() {
			var ready = routines.ToList();
			foreach (var b in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (started.Add(b)) Call(b, "Start");
			frame++;
			foreach (var i in invokes.Where(i => i.at <= now + 1e-6).OrderBy(i => i.at).ToList()) {
				if (!invokes.Remove(i)) continue;
				i.method.Invoke(i.owner, null);
			}
			foreach (var c in ready) if (!c.done && c.Ready) c.Step();
			routines.RemoveAll(c => c.done);
		}

		// Calls the named methods, where a script has them, on every script of the object.
		public static void Message(GameObject g, params string[] methods) {
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				foreach (var m in methods) Call(b, m);
		}

		static void Call(MonoBehaviour b, string method) {
			b.GetType().GetMethod(method, Flags, Type.EmptyTypes)?.Invoke(b, null);
		}

		internal static void Stop(GameObject g) {
			foreach (var c in routines.Where(c => c.owner.gameObject == g)) c.done = true;
			invokes.RemoveAll(i => i.owner.gameObject == g);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>
		/// Adds local positions up the chain of parents and ignores their rotation and scale, which
		/// Unity applies.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		internal bool IsUnder(Transform t) {
			return this == t || parent != null && parent.IsUnder(t);
		}
	}

	public class RectTransform : Transform {}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// Compares exactly here; Unity's Vector3 == counts vectors less than about 1e-5 apart as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time {
		public static float time => (float)Engine.now;
		/// <summary>
		/// A fixed step here, while Unity smooths the real time between frames.
		/// </summary>
		public static float smoothDeltaTime => Engine.step;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Set by the host.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButton;

		/// <summary>
		/// Ignores which button is asked for, unlike Unity, which tracks each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) => mouseButton;
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {}
	}

	public class Sprite : Object {}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class BoxCollider2D : Behaviour {}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Component {}

	public class Button : Component {}
}
