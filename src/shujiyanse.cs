using UnityEngine;

/// <summary>
/// Tints this object's material blue on start.
/// </summary>
public class shujiyanse : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.renderer.material.color=Color.blue;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
