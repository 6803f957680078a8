// Stand-in for the Unity 4 engine (UnityEngine): input, physics queries, random numbers, saved
// preferences, level loading, resources and gizmos, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.down; }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.held; }
	}

	public static class Physics {
		// Boxes are tested against a ray along +z, the only direction that the camera casts.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit { distance = distance };
			foreach (BoxCollider c in Engine.Colliders()) {
				Vector3 p = c.transform.position;
				float d = p.z - c.size.z / 2 - ray.origin.z;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || d < 0 || d > hitInfo.distance) continue;
				if (Math.Abs(ray.origin.x - p.x) > c.size.x / 2 || Math.Abs(ray.origin.y - p.y) > c.size.y / 2) continue;
				hitInfo = new RaycastHit { collider = c, distance = d };
			}
			return hitInfo.collider != null;
		}
	}

	public static class Random {
		internal static System.Random numbers = new System.Random();
		public static int Range (int min, int max) { return numbers.Next(min, max); }
	}

	// Kept for the run only.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static int GetInt (string key) { return values.ContainsKey(key) ? (int)values[key] : 0; }
		public static void SetInt (string key, int value) { Set(key, value); }
		public static void SetString (string key, string value) { Set(key, value); }
		static void Set (string key, object value) {
			values[key] = value;
			Engine.Log("prefs", key + " = " + value);
		}
	}

	public static class Application {
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "coin-game")).FullName; }
		}
		// The level loads at the end of the frame, as in Unity.
		public static void LoadLevel (string name) {
			Engine.Log("load level", name);
			Engine.nextLevel = name;
		}
	}

	public static class Resources {
		// Reads Resources/NAME.bytes beside the program.
		public static Object Load (string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			return File.Exists(file) ? new TextAsset { name = path, bytes = File.ReadAllBytes(file) } : null;
		}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) {
			Engine.Log("gizmo", "wire sphere " + color + " at " + center + " radius " + radius.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
