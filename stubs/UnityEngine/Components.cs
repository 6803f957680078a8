// Stand-in for the Unity 4 engine (UnityEngine): the components and assets that the game's scripts
// use. Nothing is drawn or played: sounds, animations and particles are printed as lines.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { public byte[] bytes; }
	public class Material : Object { public Color color = Color.white; }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class GUIText : Behaviour { public string text; }

	public class AnimationState { public WrapMode wrapMode; }

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this [string clip] {
			get {
				if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
				return states[clip];
			}
		}
		public void Play (string clip) { Engine.Log("anim", gameObject.name + " " + clip); }
		public void CrossFade (string clip) { Play(clip); }
		public void CrossFade (string clip, float fadeLength) { Play(clip); }
		internal override Component Copy () {
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	public class ParticleSystem : Component {
		public void Play () { Engine.Log("particles", gameObject.name); }
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Engine.Log("sound", clip.name); }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	// Centred on its object; size is in world units.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(0.2f, 0.2f, 0.2f);
	}

	// Looks along +z from its position, showing pixelsPerUnit screen pixels per world unit.
	public class Camera : Behaviour {
		const float pixelsPerUnit = 100;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 d = p - transform.position;
			return new Vector3(d.x * pixelsPerUnit, d.y * pixelsPerUnit, d.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return transform.position + new Vector3(p.x / pixelsPerUnit, p.y / pixelsPerUnit, p.z);
		}
		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}
}
