// Stand-in for the Unity 4 engine's player loop, which Unity runs itself: a game clock of frames,
// Start and Update, coroutines, mouse and trigger messages, destruction and level loads. The host
// (example/) drives it and reads what it prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float frameTime = 0.02f;
		public static TextWriter Out = Console.Out;
		// Builds a level by name when a script loads one.
		public static Action<string> LevelLoader;
		// The running scene's objects; prefabs are kept out of it.
		public static List<GameObject> objects = new List<GameObject>();

		internal static List<GameObject> doomed = new List<GameObject>();
		internal static string nextLevel;
		internal static Vector3 mouse;
		internal static bool down, held, up;
		static int frameCount;
		static GameObject pressed;
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Type, object> singles = new Dictionary<Type, object>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float wake;
		}

		public static float time { get { return frameCount * frameTime; } }

		public static void Reset () {
			frameCount = 0;
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			singles.Clear();
			PlayerPrefs.values.Clear();
			nextLevel = null;
			pressed = null;
			down = held = up = false;
		}

		internal static void Log (string kind, string text) {
			Out.WriteLine(time.ToString("0.00", CultureInfo.InvariantCulture) + " " + kind + " " + text);
		}

		// One instance of T for the run, for plug-ins that keep a single instance.
		internal static T Single<T> () where T : new() {
			if (!singles.ContainsKey(typeof(T))) singles[typeof(T)] = new T();
			return (T)singles[typeof(T)];
		}

		// Takes an object and its children out of the scene to serve as a prefab.
		public static void Prefab (GameObject go) {
			objects.Remove(go);
			foreach (Transform t in go.transform.children) Prefab(t.gameObject);
		}

		internal static GameObject Copy (GameObject original) {
			GameObject go = new GameObject(original.name);
			go.layer = original.layer;
			go.activeSelf = original.activeSelf;
			go.components.Clear();
			foreach (Component c in original.components) {
				Component k = c.Copy();
				k.gameObject = go;
				go.components.Add(k);
			}
			go.transform = go.GetComponent<Transform>();
			foreach (Transform t in original.transform.children) {
				Transform k = Copy(t.gameObject).transform;
				k.parent = go.transform;
				k.localPosition = t.localPosition;
			}
			return go;
		}

		// Moves the pointer to a screen point with the left button held or not.
		public static void Pointer (Vector3 screen, bool button) {
			mouse = screen;
			down = button && !held;
			up = held && !button;
			held = button;
		}

		public static void Frame () {
			frameCount++;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && Live(b)) {
					b.started = true;
					Send(b, "Start", null);
				}
			}
			if (down) {
				pressed = Under();
				Send(pressed, "OnMouseDown", null);
			}
			if (up && pressed != null) {
				Send(pressed, "OnMouseUp", null);
				if (Under() == pressed) Send(pressed, "OnMouseUpAsButton", null);
				pressed = null;
			}
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Send(b, "Update", null);
			foreach (Routine r in routines.ToArray()) {
				if (r.frame < frameCount && time + 0.0001f >= r.wake) Step(r);
			}
			Touch();
			down = up = false;
			foreach (GameObject go in doomed.ToArray()) Remove(go);
			doomed.Clear();
			if (nextLevel != null) {
				string level = nextLevel;
				nextLevel = null;
				objects.Clear();
				routines.Clear();
				touching.Clear();
				pressed = null;
				LevelLoader(level);
			}
		}

		public static void DrawGizmos () {
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnDrawGizmos", null);
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		// Runs a coroutine up to its next yield; null and WaitForFixedUpdate wait a frame.
		static void Step (Routine r) {
			if (r.owner.gameObject.destroyed || !r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.wake = wait == null ? 0 : time + wait.seconds;
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live (MonoBehaviour b) {
			return b.enabled && !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<BoxCollider> Colliders () {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled);
		}

		static GameObject Under () {
			RaycastHit hit;
			return Physics.Raycast(Camera.main.ScreenPointToRay(mouse), out hit, float.MaxValue, -1) ? hit.collider.gameObject : null;
		}

		// Sends a script message, private or public, to one behaviour or to each on an object; a
		// message that returns IEnumerator runs as a coroutine.
		static void Send (GameObject go, string message, object arg) {
			if (go == null || go.destroyed) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
		}

		static void Send (MonoBehaviour b, string message, object arg) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			if (result is IEnumerator) Start(b, (IEnumerator)result);
		}

		// A trigger and another collider that start to overlap each get OnTriggerEnter(other).
		static void Touch () {
			List<BoxCollider> all = Colliders().ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					BoxCollider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
			touching = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2 && Math.Abs(d.z) <= (a.size.z + b.size.z) / 2;
		}

		static void Remove (GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children.ToArray()) Remove(t.gameObject);
			go.transform.parent = null;
		}
	}
}
