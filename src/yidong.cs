/*
 * Lets the player drag this object with the left mouse button at its current depth from the
 * camera, and tweens it back to where the drag began over 0.9 s when the button is released.
 */
using UnityEngine;
using System.Collections;
public class yidong : MonoBehaviour {
	
	Vector3 yuanshiweizhi;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	IEnumerator OnMouseDown() {
		
		yuanshiweizhi = gameObject.transform.position;
		
		Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
		// The offset keeps the grabbed point under the cursor, so the object does not jump to the
		// mouse position.
		Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
		
		while (Input.GetMouseButton(0)) {
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
			Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
			transform.position = CurPosition;
			yield return new WaitForFixedUpdate();
		}
		
	}
	void OnMouseUp () {
		
		iTween.MoveTo(gameObject ,iTween.Hash("position" ,yuanshiweizhi ,"time" ,0.9f));
		
	}
}
