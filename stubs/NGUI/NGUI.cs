// Stand-in for the NGUI user-interface plug-in: the sprite, click listener and activation helper
// that the game's scripts call. Nothing is drawn; a click is a press and release over the
// object's enabled collider.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get (GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnMouseUpAsButton () {
		if (onClick != null) onClick(gameObject);
	}
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) { go.SetActive(state); }
}
