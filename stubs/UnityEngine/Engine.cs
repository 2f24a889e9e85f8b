// A stand-in for the Unity engine, not Unity's code: the objects, components and frame loop that the game's scripts use, driven by a host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Takes only a GameObject and just marks it. The object and its children leave
		/// Engine.objects after the current frame's updates, coroutines and contacts, while Unity's
		/// Destroy accepts any Object, components included.
		/// </summary>
		public static void Destroy (GameObject g) { Engine.doomed.Add(g); }

		public static Object Instantiate (Object original) {
			var map = new Dictionary<object, object>();
			var copy = Copy((GameObject)original, null, map);
			foreach (var c in map.Values.OfType<Component>()) {
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					var v = f.GetValue(c);
					if (v != null && map.TryGetValue(v, out var to)) f.SetValue(c, to);
				}
			}
			return copy;
		}

		static GameObject Copy (GameObject o, Transform parent, Dictionary<object, object> map) {
			var g = new GameObject(o.name) { tag = o.tag };
			g.SetActive(o.activeSelf);
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.eulerAngles = o.transform.eulerAngles;
			map[o] = g;
			map[o.transform] = g.transform;
			foreach (var c in o.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var t in o.transform.children) Copy(t.gameObject, g.transform, map);
			return g;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool on) { activeSelf = on; }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// includeInactive is ignored, so inactive children are always included, unlike Unity,
		/// where false leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component {
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}

		internal void Send (string message, params object[] args) { foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(message, args); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.Resume(new Coroutine { owner = this, routine = routine }); }

		public static void print (object message) { Console.WriteLine(message); }

		internal void Call (string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
				.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wake;
		internal int frame;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}

		public Vector3 position {
			// Only adds up the parents' local positions, unlike Unity, whose world position also
			// follows the parents' rotation and scale.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public void Translate (float x, float y, float z) { position += new Vector3(x, y, z); }

		public Transform Find (string name) { return children.Find(t => t.gameObject.name == name); }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
	}

	public static class Input {
		internal static KeyCode[] down;

		public static bool GetKeyDown (KeyCode key) { return Array.IndexOf(down, key) >= 0; }
	}

	public static class Application {
		public static (string name, Action build)[] levels;
		public static int loadedLevel;
		internal static int pending = -1;

		public static void LoadLevel (int index) { pending = index; }

		public static void LoadLevel (string name) { LoadLevel(Array.FindIndex(levels, l => l.name == name)); }
	}

	// The host's part: it registers the levels, then drives frames, keys and the mouse.
	public static class Engine {
		public const float Step = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static int frame;

		public static GameObject Find (string name) { return objects.Find(g => g.name == name); }

		// Takes an object out of the level, as a prefab for Instantiate.
		public static GameObject Prefab (GameObject g) { Drop(g); return g; }

		public static void Mouse (GameObject g, string message) {
			StartAll();
			if (!g.activeInHierarchy) return;
			if (g.GetComponent<BoxCollider>()?.enabled == true) g.Send(message);
			if (message == "OnMouseDown") g.GetComponent<UI.Button>()?.onClick();
		}

		public static void Run (float seconds) { for (int i = 0; i < Math.Round(seconds / Step); i++) Frame(Step); }

		public static void Frame (float seconds, params KeyCode[] keys) {
			frame++;
			Input.down = keys;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in StartAll()) b.Call("Update");
			foreach (var c in coroutines.ToArray()) {
				if (c.frame < frame && c.wake <= Time.time) {
					coroutines.Remove(c);
					Resume(c);
				}
			}
			Touch();
			foreach (var g in doomed) {
				g.transform.parent = null;
				Drop(g);
			}
			doomed.Clear();
			coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
			if (Application.pending >= 0) {
				objects.Clear();
				coroutines.Clear();
				contacts.Clear();
				Application.loadedLevel = Application.pending;
				Application.pending = -1;
				Application.levels[Application.loadedLevel].build();
			}
		}

		// Start comes before a behaviour's first mouse message or Update.
		static MonoBehaviour[] StartAll () {
			var live = Enabled<MonoBehaviour>();
			foreach (var b in live.Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			return live;
		}

		internal static void Resume (Coroutine c) {
			if (!c.routine.MoveNext()) return;
			c.wake = Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
			c.frame = frame;
			coroutines.Add(c);
		}

		static T[] Enabled<T> () where T : Behaviour {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c.enabled).ToArray();
		}

		static void Drop (GameObject g) {
			objects.Remove(g);
			foreach (var t in g.transform.children) Drop(t.gameObject);
		}

		static void Touch () {
			var boxes = Enabled<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					var d = boxes[i].transform.position - boxes[j].transform.position;
					// Two enabled 2D colliders touch when their centres are less than one unit
					// apart on both x and y, whatever their size or shape, unlike Unity's physics.
					// OnTriggerEnter2D goes to both objects only in the first frame of a contact.
					if (Math.Abs(d.x) < 1 && Math.Abs(d.y) < 1 && now.Add((boxes[i], boxes[j])) && !contacts.Contains((boxes[i], boxes[j]))) {
						boxes[i].gameObject.Send("OnTriggerEnter2D", boxes[j]);
						boxes[j].gameObject.Send("OnTriggerEnter2D", boxes[i]);
					}
				}
			}
			contacts = now;
		}
	}
}
