// Stand-in of the Unity engine, not the engine: the members that the scripts in src/ call, and the little the engine
// does for them: scenes loaded by build index from builders that the start hands in, the frame loop, messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {

	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static int index;
		public static bool quit;
		static Action[] scenes;
		internal static int? next;
		internal static AsyncOperation loading;
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();

		// A new run: nothing left of the last one, PlayerPrefs empty, the given build index loaded.
		public static void Start (Action[] builders, int first) {
			objects.ForEach (o => o.dead = true);
			objects.Clear ();
			routines.Clear ();
			PlayerPrefs.values.Clear ();
			scenes = builders;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear ();
			Load (first);
		}

		static void Load (int i) {
			objects.ForEach (o => o.dead |= !o.kept && o.transform.parent is null);
			objects.RemoveAll (o => o.Dead);
			index = i;
			next = null;
			loading = null;
			Time.timeSinceLevelLoad = 0;
			scenes [i] ();
			Begin ();
		}

		static List<MonoBehaviour> Scripts () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// Awake, then Start, once each, for the scripts on active objects.
		static void Begin () {
			var scripts = Scripts ();
			foreach (var b in scripts.Where (b => !b.awake)) {
				b.awake = true;
				Send (b, "Awake");
			}
			foreach (var b in scripts.Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
		}

		// One frame of 0.02 s of game time; input is what the player does at its start.
		public static void Frame (Action input = null) {
			Time.time += 0.02f * Time.timeScale;
			Time.timeSinceLevelLoad += 0.02f * Time.timeScale;
			Begin ();
			if (input != null) Call ("input", input);
			if (Time.timeScale > 0) Broadcast ("FixedUpdate");
			Broadcast ("Update");
			Broadcast ("OnGUI");
			foreach (var r in routines.ToList ()) {
				bool more = false;
				if (!r.owner.gameObject.Dead) Call (r.owner.GetType ().Name, () => more = r.routine.MoveNext ());
				if (!more) routines.Remove (r);
			}
			Input.Clear ();
			// Progress here grows by 0.25 each frame and the scene loads once it passes 1, on the
			// fifth frame; in Unity it follows the real loading.
			if (loading != null && (loading.progress += 0.25f) > 1) next = loading.index;
			if (next != null) Load (next.Value);
		}

		static void Broadcast (string message) {
			foreach (var b in Scripts ()) if (b.started) Send (b, message);
		}

		internal static void Send (MonoBehaviour b, string message, object argument = null) {
			var m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && b.gameObject.activeInHierarchy)
				Call (b.GetType ().Name + "." + message, () => m.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { argument }));
		}

		// As the engine logs an exception and goes on with the frame.
		static void Call (string what, Action action) {
			try {
				action ();
			} catch (Exception e) {
				e = (e as TargetInvocationException)?.InnerException ?? e;
				Console.WriteLine (what + ": " + e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	public class Object {
		public virtual string name { get; set; }
		internal bool dead;
		internal virtual bool Dead => dead;

		public static void Destroy (Object obj) {
			// Marks the object dead at once, so == null is true right away and it gets no more
			// messages; Unity destroys it only after the current update loop.
			if (!(obj is null)) obj.dead = true;
		}

		public static void DontDestroyOnLoad (Object target) {
			if (target is GameObject o) o.kept = true;
		}

		static bool Gone (Object o) => o is null || o.Dead;
		public static bool operator == (Object a, Object b) => Gone (a) ? Gone (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
	}

	public class GameObject : Object {
		public Transform transform;
		public int layer;
		internal bool kept;
		bool active;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name, GameObject parent = null, bool active = true) {
			this.name = name;
			this.active = active;
			transform = AddComponent<Transform> ();
			if (!(parent is null)) {
				transform.parent = parent.transform;
				parent.transform.children.Add (transform);
			}
			Engine.objects.Add (this);
		}

		internal override bool Dead => dead || (!(transform.parent is null) && transform.parent.gameObject.Dead);
		public bool activeSelf => active;
		public bool activeInHierarchy => !dead && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Scripts woken by this get Awake and Start at the start of the next frame, whereas Unity
		/// calls Awake as the object is activated.
		/// </summary>
		public void SetActive (bool value) { active = value; }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name with "/" as a path through parents.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// A message no script has is ignored here; Unity's default reports an error for a message
		/// with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) Engine.Send (b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Dead => dead || gameObject.Dead;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;
		internal readonly List<Transform> children = new List<Transform> ();

		// Only a turn about y is modelled.
		public Vector3 forward {
			get {
				float a = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3 (Mathf.Sin (a), 0, Mathf.Cos (a));
			}
		}

		public void Translate (Vector3 translation) {
			Vector3 f = forward;
			position += new Vector3 (translation.x * f.z + translation.z * f.x, translation.y, translation.z * f.z - translation.x * f.x);
		}

		public Transform GetChild (int index) => children [index];
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		public static void print (object message) { Console.WriteLine (message); }

		public void StartCoroutine (IEnumerator routine) {
			// Each later step runs one frame on, whatever was yielded; in Unity a WaitForSeconds
			// holds the routine for that long.
			if (routine.MoveNext ()) Engine.routines.Add ((this, routine));
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public float magnitude => (float) Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3 ();
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f, Deg2Rad = 0.017453292f, Infinity = float.PositiveInfinity;
		public static float Abs (float f) => Math.Abs (f);
		public static float Atan2 (float y, float x) => (float) Math.Atan2 (y, x);
		public static float Sin (float f) => (float) Math.Sin (f);
		public static float Cos (float f) => (float) Math.Cos (f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// What the start sets for one frame; it is cleared at the frame's end, all but the mouse position.
	public static class Input {
		public static Vector3 mousePosition;
		public static Touch[] touches;
		public static KeyCode? keyDown;
		public static int? mouseButtonDown, mouseButtonUp;

		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
		public static bool GetKeyDown (KeyCode key) => keyDown == key;
		public static bool GetMouseButtonDown (int button) => mouseButtonDown == button;
		public static bool GetMouseButtonUp (int button) => mouseButtonUp == button;

		internal static void Clear () {
			touches = new Touch [0];
			keyDown = null;
			mouseButtonDown = mouseButtonUp = null;
			GUI.clicked = null;
		}
	}

	// A pinhole looking along +z, not turned: 800x480 pixels, 60 degrees of vertical field of view.
	public class Camera : Component {
		static readonly float unit = (float) Math.Tan (Math.PI / 6) / 240;

		/// <summary>
		/// The first active object with a Camera; Unity takes an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => !(c is null));

		static Vector3 Through (Vector3 p) => new Vector3 ((p.x - 400) * unit, (p.y - 240) * unit, 1);
		public Vector3 ScreenToWorldPoint (Vector3 position) => transform.position + Through (position) * position.z;
		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position, Through (position));
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit { }

	public static class Physics {
		public static bool Raycast (Ray ray, float maxDistance, int layerMask) => !(Pick (ray, maxDistance, layerMask) is null);

		// The first object with a Collider on the mask's layers that the ray meets, each a sphere of radius 0.5.
		public static GameObject Pick (Ray ray, float maxDistance, int layerMask) {
			return Engine.objects.FirstOrDefault (o => {
				Vector3 c = o.transform.position - ray.origin, d = ray.direction;
				float t = c.x * d.x + c.y * d.y + c.z * d.z;
				return o.activeInHierarchy && !(o.GetComponent<Collider> () is null) && (1 << o.layer & layerMask) != 0
					&& t >= 0 && t <= maxDistance && (c - d * t).magnitude <= 0.5f;
			});
		}
	}

	public enum ForceMode { Impulse }

	// Holds what the scripts set; flight is not simulated.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1;
		public void AddForce (Vector3 force, ForceMode mode) { velocity += force * (1 / mass); }
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioSource : Component {
		public void Play () { Console.WriteLine (name + " plays"); }
		public void Stop () { Console.WriteLine (name + " stops"); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static string GetString (string key) => values.TryGetValue (key, out var v) && v is string s ? s : "";
		public static void SetString (string key, string value) { values [key] = value; }
		public static int GetInt (string key) => values.TryGetValue (key, out var v) && v is int i ? i : 0;
		public static void SetInt (string key, int value) { values [key] = value; }
	}

	public class AsyncOperation {
		public float progress;
		internal int index;
	}

	public static class Application {
		public static void LoadLevel (int index) { Engine.next = index; }
		public static AsyncOperation LoadLevelAsync (int index) => Engine.loading = new AsyncOperation { index = index };
		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }

		public static void Quit () {
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	public struct Rect {
		public Rect (float x, float y, float width, float height) { }
	}

	public static class GUI {
		public static string clicked;
		/// <summary>
		/// True only for the button whose text equals GUI.clicked, and the rectangle is ignored;
		/// Unity answers to a real click inside it.
		/// </summary>
		public static bool Button (Rect position, string text) => text == clicked;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public float fillAmount = 1;
	}

	// The start wires onClick to a script's public method.
	public class Button : Component {
		public Action onClick;
	}
}
