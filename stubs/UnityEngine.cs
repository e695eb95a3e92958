// Stand-in for the Unity engine, which is not rebuilt here: the members that the game's scripts call,
// with a frame loop on simulated time (Engine) that wakes, starts and updates behaviours in Unity's
// order, resumes coroutines and invokes, and sends touches and trigger contacts as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal readonly int serial = ++count;
		static int count;

		/// <summary>Copies a GameObject with its children and components; fields that point inside the
		/// original point at the copy. The copy wakes at once.</summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var map = new Dictionary<object, object> ();
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = CopyTree (source, null, map);
			foreach (var pair in map) {
				if (pair.Value is Component c && !(c is Transform)) {
					for (Type t = pair.Key.GetType (); t != typeof (Object); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (!f.IsDefined (typeof (NonSerializedAttribute))) {
								f.SetValue (c, Remap (f.GetValue (pair.Key), map));
							}
						}
					}
				}
			}
			copy.transform.position = position;
			copy.Wake ();
			return (T)map [original];
		}
		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					var made = (Component)Activator.CreateInstance (c.GetType ());
					made.gameObject = copy;
					copy.components.Add (made);
					map [c] = made;
				}
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, copy.transform, map);
			}
			return copy;
		}
		static object Remap (object value, Dictionary<object, object> map) {
			if (value != null && map.TryGetValue (value, out object mapped)) {
				return mapped;
			}
			if (value is Array array) {
				var copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Remap (array.GetValue (i), map), i);
				}
				return copy;
			}
			return value;
		}

		public static void Destroy (Object obj) {
			if (obj is GameObject go) {
				go.transform.parent = null;
				Engine.roots.Remove (go);
				go.MarkDestroyed ();
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			}
		}
		public static void Destroy (Object obj, float t) {
			Engine.Schedule (new Coroutine { action = () => Destroy (obj), due = Engine.time + t });
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.roots.Add (this);
		}
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Wake ();
			} else if (was && !activeInHierarchy) {
				foreach (GameObject go in Tree ()) {
					foreach (Behaviour b in go.components.OfType<Behaviour> ()) {
						b.live = false;
					}
				}
			}
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find (string name) => Engine.Objects ().FirstOrDefault (go => go.name == name && go.activeInHierarchy);

		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform child in transform.children.ToArray ()) {
				foreach (GameObject go in child.gameObject.Tree ()) {
					yield return go;
				}
			}
		}
		/// <summary>Awake for every behaviour not yet awake, then OnEnable for the enabled ones,
		/// object by object through the active part of the tree.</summary>
		internal void Wake () {
			if (!activeInHierarchy) {
				return;
			}
			foreach (Behaviour b in components.OfType<Behaviour> ().ToArray ()) {
				b.Wake ();
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Wake ();
			}
		}
		internal void MarkDestroyed () {
			foreach (GameObject go in Tree ()) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
		}
	}

	public class Component : Object {
		[NonSerialized] public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		bool enabledSelf = true;
		[NonSerialized] internal bool awake, live, started;
		public bool enabled {
			get => enabledSelf;
			set {
				enabledSelf = value;
				if (!value) {
					live = false;
				} else if (awake && gameObject.activeInHierarchy) {
					Wake ();
				}
			}
		}
		internal void Wake () {
			if (!awake) {
				awake = true;
				Engine.Send (this, "Awake");
			}
			if (enabledSelf && !live && !destroyed && gameObject.activeInHierarchy) {
				live = true;
				Engine.Send (this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine up to its first yield now, the rest as its yields come due.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			var c = new Coroutine { routine = routine, owner = this };
			Engine.Step (c);
			return c;
		}
		public void StopCoroutine (Coroutine routine) {
			if (routine != null) {
				routine.stopped = true;
			}
		}
		public void Invoke (string methodName, float time) {
			Engine.Schedule (new Coroutine { action = () => Engine.Send (this, methodName), owner = this, due = Engine.time + time });
		}
	}

	public sealed class Coroutine {
		internal IEnumerator routine;
		internal Action action;
		internal MonoBehaviour owner;
		internal double due;
		internal bool stopped;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>Setting the parent keeps the local position.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				} else {
					Engine.roots.Remove (gameObject);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				} else if (!gameObject.destroyed) {
					Engine.roots.Add (gameObject);
				}
			}
		}
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Transform GetChild (int index) => children [index];
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
	}

	/// <summary>A named blank placeholder for a picture.</summary>
	public class Sprite : Object {
		public Sprite (string name) {
			this.name = name;
		}
	}

	/// <summary>A box of the given size around the object's position.</summary>
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (1, 1);
		internal bool Touches (Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs (a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs (a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	/// <summary>An orthographic view: one world unit is 100 screen pixels, the screen's origin at
	/// the camera's centre.</summary>
	public class Camera : Behaviour {
		public static Camera main => Engine.Objects ().Where (go => go.tag == "MainCamera" && go.activeInHierarchy).Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
		public Vector3 ScreenToWorldPoint (Vector3 position) => new Vector3 (transform.position.x + position.x / 100, transform.position.y + position.y / 100, 0);
		public Vector3 WorldToScreenPoint (Vector3 position) => new Vector3 ((position.x - transform.position.x) * 100, (position.y - transform.position.y) * 100, 0);
	}

	/// <summary>The pointer, set by whoever delivers the touches.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static bool GetMouseButton (int button) => button == 0 && mouseHeld;
	}

	/// <summary>Saved ints, kept in a file so a second start continues the saved game.</summary>
	public static class PlayerPrefs {
		public static string path = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "farm-playerprefs.txt");
		static Dictionary<string, int> values;
		static string loadedPath;

		static Dictionary<string, int> Values {
			get {
				if (values == null || loadedPath != path) {
					loadedPath = path;
					values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				}
				return values;
			}
		}
		public static int GetInt (string key, int defaultValue = 0) => Values.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) {
			Values [key] = value;
			Save ();
		}
		public static void DeleteAll () {
			Values.Clear ();
			Save ();
		}
		public static void Save () => File.WriteAllLines (path, Values.Select (p => p.Key + "\t" + p.Value));
	}

	public enum SystemLanguage { English, Vietnamese }

	public static class Application {
		/// <summary>The language of the OS: LC_ALL, LC_MESSAGES or LANG, as set.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = new [] { "LC_ALL", "LC_MESSAGES", "LANG" }.Select (Environment.GetEnvironmentVariable).FirstOrDefault (v => !string.IsNullOrEmpty (v)) ?? "";
				return lang.StartsWith ("vi") ? SystemLanguage.Vietnamese : SystemLanguage.English;
			}
		}
		/// <summary>Ends the current scene at the end of this frame and has the host build the named one.</summary>
		public static void LoadLevel (string name) {
			Engine.levelToLoad = name;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>Stand-in for the sound device: plays nothing.</summary>
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##})");
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	/// <summary>The frame loop of the stand-in, on simulated time: a host loads scenes, sends
	/// touches and runs frames through it.</summary>
	public static class Engine {
		public const float step = 0.02f;
		public static double time;
		/// <summary>The host's builder of the named scene; it creates the scene's objects.</summary>
		public static Action<string> sceneBuilder;
		internal static string levelToLoad;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly List<Coroutine> routines = new List<Coroutine> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Every object of the scene, active or not, parents before children.</summary>
		public static IEnumerable<GameObject> Objects () => roots.ToArray ().SelectMany (go => go.Tree ());

		/// <summary>Ends the current scene, builds the named one and wakes it.</summary>
		public static void LoadLevel (string name) {
			foreach (GameObject go in roots.ToArray ()) {
				Object.Destroy (go);
			}
			routines.Clear ();
			contacts.Clear ();
			levelToLoad = null;
			sceneBuilder (name);
			foreach (GameObject go in roots.ToArray ()) {
				go.Wake ();
			}
		}

		/// <summary>Runs frames until the given simulated seconds have passed.</summary>
		public static void Run (float seconds) {
			for (double end = time + seconds - 1e-6; time < end;) {
				Frame ();
			}
		}

		public static void Frame () {
			time += step;
			var behaviours = Objects ().Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in behaviours.Where (b => b.live && !b.started).ToList ()) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.live && b.started)) {
				Send (b, "Update");
			}
			foreach (Coroutine c in routines.Where (c => c.due <= time + 1e-6).ToList ()) {
				routines.Remove (c);
				if (c.stopped || c.owner != null && (c.owner.destroyed || c.routine != null && !c.owner.gameObject.activeInHierarchy)) {
					continue;
				}
				if (c.action != null) {
					c.action ();
				} else {
					Step (c);
				}
			}
			CheckContacts ();
			// The new scene starts on a frame of its own, before any touch can reach it.
			if (levelToLoad != null) {
				LoadLevel (levelToLoad);
				Frame ();
			}
		}

		internal static void Step (Coroutine c) {
			if (!c.stopped && c.routine.MoveNext ()) {
				c.due = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
				Schedule (c);
			}
		}
		internal static void Schedule (Coroutine c) => routines.Add (c);

		/// <summary>OnTriggerEnter2D on both objects, when two enabled colliders come to overlap.</summary>
		static void CheckContacts () {
			var colliders = Objects ().Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<Collider2D> ()).Where (c => c.enabled).OrderBy (c => c.serial).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var pair = (colliders [i], colliders [j]);
					if (colliders [i].Touches (colliders [j]) && now.Add (pair) && !contacts.Contains (pair)) {
						SendMessage (pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
						SendMessage (pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
					}
				}
			}
			contacts = now;
		}

		/// <summary>Calls the named method on every behaviour of an active object, enabled or not,
		/// as Unity sends touches and contacts. Returns whether any behaviour has it.</summary>
		public static bool SendMessage (GameObject go, string message, params object[] args) {
			bool found = false;
			if (go.activeInHierarchy) {
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ()) {
					found |= Send (b, message, args);
				}
			}
			return found;
		}

		internal static bool Send (Behaviour b, string message, params object[] args) {
			Type type = b.GetType ();
			if (!methods.TryGetValue ((type, message), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof (MonoBehaviour) && t != null; t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == message && x.GetParameters ().Length == args.Length);
				}
				methods [(type, message)] = m;
			}
			m?.Invoke (b, args);
			return m != null;
		}
	}
}
