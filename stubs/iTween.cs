// A small working replacement for the iTween tweening library, with the calls and ease types that
// the game's scripts use. Each tween is a component on its target that runs over its "time" on the
// game clock and goes when it ends or when its object is destroyed; a new tween of the same kind
// on an object replaces the one running there.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutQuad, easeInOutCubic, easeInOutSine, easeInOutExpo, easeInBack, easeOutBounce, easeOutExpo }

	string kind;
	bool from, shake;
	object value;
	float time, elapsed;
	EaseType ease;
	Vector3 start, end;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "position", false, false, args["position"], args); }
	public static void MoveFrom (GameObject target, Hashtable args) { Launch(target, "position", true, false, args["position"], args); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, "rotation", false, false, args["rotation"], args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scale", false, false, args["scale"], args); }
	public static void ScaleFrom (GameObject target, Hashtable args) { Launch(target, "scale", true, false, args["scale"], args); }
	public static void ShakePosition (GameObject target, Hashtable args) { Launch(target, "position", false, true, args["amount"], args); }
	public static void ShakeRotation (GameObject target, Hashtable args) { Launch(target, "rotation", false, true, args["amount"], args); }
	public static void ShakeScale (GameObject target, Hashtable args) { Launch(target, "scale", false, true, args["amount"], args); }

	// The fade overlay is not drawn; its object stands in for it.
	public static GameObject CameraFadeAdd (Texture2D texture, int depth) { return new GameObject("iTween Camera Fade"); }

	static void Launch (GameObject target, string kind, bool from, bool shake, object value, Hashtable args) {
		foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.shake = shake;
		tween.value = value;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
	}

	// Like iTween, a tween takes its starting values when it starts, on the frame after the call.
	void Start () {
		Vector3 now = Get();
		Vector3 given = value is Transform ? ((Transform)value).position : (Vector3)value;
		start = from ? given : now;
		end = from ? now : given;
		Set(start);
	}

	// A shake keeps its amount in end and ends where it began.
	void Update () {
		elapsed += Engine.frameTime;
		float k = Math.Min(1f, elapsed / time);
		if (shake) Set(k < 1 ? start + new Vector3(end.x * Wobble(), end.y * Wobble(), end.z * Wobble()) * (1 - k) : start);
		else Set(start + (end - start) * Ease(k));
		if (k >= 1) Destroy(this);
	}

	static float Wobble () { return UnityEngine.Random.Range(-1000, 1001) / 1000f; }

	Vector3 Get () {
		return kind == "position" ? transform.position : kind == "rotation" ? transform.eulerAngles : transform.localScale;
	}

	void Set (Vector3 v) {
		if (kind == "position") transform.position = v;
		else if (kind == "rotation") transform.eulerAngles = v;
		else transform.localScale = v;
	}

	float Ease (float k) {
		switch (ease) {
		case EaseType.linear: return k;
		case EaseType.easeInOutQuad: return k < 0.5f ? 2 * k * k : 1 - (float)Math.Pow(2 - 2 * k, 2) / 2;
		case EaseType.easeInOutCubic: return k < 0.5f ? 4 * k * k * k : 1 - (float)Math.Pow(2 - 2 * k, 3) / 2;
		case EaseType.easeInOutSine: return (1 - (float)Math.Cos(Math.PI * k)) / 2;
		case EaseType.easeInOutExpo:
			if (k <= 0 || k >= 1) return k;
			return k < 0.5f ? (float)Math.Pow(2, 20 * k - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * k)) / 2;
		case EaseType.easeInBack: return 2.70158f * k * k * k - 1.70158f * k * k;
		case EaseType.easeOutBounce:
			if (k < 1 / 2.75f) return 7.5625f * k * k;
			if (k < 2 / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
			if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
			k -= 2.625f / 2.75f;
			return 7.5625f * k * k + 0.984375f;
		default: return k >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * k);
		}
	}
}
