using UnityEngine;

/// <summary>
/// Fireworks at the end of a level: once play is set, the particle system on this object fires.
/// </summary>
public class yanhua : MonoBehaviour {
	public bool play;
	bool fang;

	void Update () {
		if(play && !fang){
			particleSystem.Play();
			fang = true;
		}
	}
}
