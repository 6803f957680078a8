// The host's part, which Unity does for the game's scripts: it plays a level from typed commands
// on the engine stand-in's game clock (the levels themselves are built in Levels.cs).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public partial class Host {
	readonly TextWriter output;

	public Host (TextWriter output) {
		this.output = output;
		Engine.Reset();
		Engine.Out = output;
		Engine.LevelLoader = Load;
	}

	// wait S | tap NAME | drag NAME ONTO | show NAME | list | gizmos
	public void Command (string line) {
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "wait":
			for (int n = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.frameTime); n > 0; n--) Engine.Frame();
			break;
		case "tap":
			Drag(rest, rest);
			break;
		case "drag":
			Drag(words[1], words[words.Length - 1]);
			break;
		case "show":
			GameObject go = Find(rest, false);
			if (go != null) output.WriteLine(Show(go));
			break;
		case "list":
			foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) output.WriteLine(PathOf(g) + " " + g.transform.position);
			break;
		case "gizmos":
			Engine.DrawGizmos();
			break;
		case "":
			break;
		default:
			output.WriteLine("unknown command: " + line);
			break;
		}
	}

	// Presses over one object, moves the pointer to the other over ten frames and releases there.
	void Drag (string name, string onto) {
		GameObject a = Find(name, true), b = onto == name ? a : Find(onto, true);
		if (a == null || b == null) return;
		Vector3 from = Screen(a), to = Screen(b);
		Engine.Pointer(from, true);
		Engine.Frame();
		for (int i = 1; i <= 10 && a != b; i++) {
			Engine.Pointer(from + (to - from) * (i / 10f), true);
			Engine.Frame();
		}
		Engine.Pointer(to, false);
		Engine.Frame();
	}

	static Vector3 Screen (GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	// By name or by path from the root; an active object first.
	GameObject Find (string name, bool activeOnly) {
		GameObject go = Engine.objects.Where(g => (g.name == name || PathOf(g) == name) && (g.activeInHierarchy || !activeOnly))
			.OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
		if (go == null) output.WriteLine("no " + (activeOnly ? "active " : "") + "object " + name);
		return go;
	}

	static string PathOf (GameObject go) {
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	static string Show (GameObject go) {
		Transform t = go.transform;
		Vector3 r = t.eulerAngles;
		string s = PathOf(go) + (go.activeInHierarchy ? " active" : " inactive") + " position " + t.position
			+ " rotation " + new Vector3(Turn(r.x), Turn(r.y), Turn(r.z)) + " scale " + t.localScale;
		Renderer renderer = go.renderer;
		if (renderer != null) s += " renderer " + (renderer.enabled ? "shown" : "hidden") + " material " + renderer.material + " colour " + renderer.material.color;
		UISprite sprite = go.GetComponentInChildren<UISprite>();
		if (sprite != null) s += " sprite " + sprite.spriteName;
		if (go.guiText != null) s += " text " + go.guiText.text;
		if (go.collider != null) s += " collider " + (go.collider.enabled ? "enabled" : "disabled");
		return s;
	}

	static float Turn (float angle) { return (angle % 360 + 360) % 360; }
}
