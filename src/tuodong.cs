/*
 * Lets a piece be dragged with the mouse once keyituodong is set.
 */
using UnityEngine;
using System.Collections;

public class tuodong : MonoBehaviour {
public bool keyituodong;
// Use this for initialization
void Start () {
	
}

// Update is called once per frame
void Update () {
	
}
IEnumerator OnMouseDown() {
	Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
	// Keeps the grab offset at the piece's screen depth, so the piece does not jump to the cursor.
	Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
	if(keyituodong){
	// The flag is checked only at press time; the piece then follows the cursor once per physics
	// step while the button is held.
	while (Input.GetMouseButton (0)) {
		Vector3 curScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
		Vector3 CurPosition = Camera.main.ScreenToWorldPoint (curScreenSpace) + offset;
		transform.position = CurPosition;
		yield return new WaitForFixedUpdate ();
	}
}
}
}
