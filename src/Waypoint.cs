/*
 * Marks this object's position in the editor with a small yellow wire sphere.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

		

		
		
	void OnDrawGizmos() {
	
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position,0.05f);
		
	}
		
	
	
}
