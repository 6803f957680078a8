// Stand-in for the Unity 4 engine (UnityEngine): objects, the Transform hierarchy and components,
// only as far as the game's scripts call them. Unity itself is not rebuilt here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity objects with a list of components on each GameObject and a parent-linked
	/// Transform tree, and adds each new GameObject to Engine.objects, which Find and the player
	/// loop scan.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static Object Instantiate (Object original) {
			// Only a GameObject can be copied here, and a component throws an
			// InvalidCastException, while Unity copies the component's whole object and returns
			// the copy of that component.
			GameObject go = Engine.Copy((GameObject)original);
			go.name = original.name + "(Clone)";
			return go;
		}

		// A GameObject goes at the end of the frame, with its children; a component goes at once.
		public static void Destroy (Object obj) {
			if (obj is GameObject) Engine.doomed.Add((GameObject)obj);
			else if (obj is Component) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// Gives the bare name, where Unity adds the type in brackets.
		/// </summary>
		public override string ToString () { return name; }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { set { SetActive(value); } }
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T> () where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T> () where T : class {
			T c = GetComponent<T>();
			foreach (Transform t in transform.children) if (c == null) c = t.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// By name, or by a path from a root object such as "a/b/c"; active objects only.
		public static GameObject Find (string name) {
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy || go.name != parts[0] || (parts.Length > 1 && go.transform.parent != null)) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.children.FirstOrDefault(k => k.name == parts[i] && k.gameObject.activeInHierarchy);
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } }
		public ParticleSystem particleSystem { get { return gameObject.GetComponent<ParticleSystem>(); } }
		internal virtual Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.Start(this, routine); }
		public static void print (object message) { Engine.Log("print", message.ToString()); }
		internal override Component Copy () {
			MonoBehaviour m = (MonoBehaviour)base.Copy();
			m.started = false;
			return m;
		}
	}

	// Positions compose by offset only: a child's world position is its parent's plus its own.
	public class Transform : Component {
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}
		internal override Component Copy () {
			Transform t = (Transform)base.Copy();
			t.up = null;
			t.children = new List<Transform>();
			return t;
		}
	}
}
