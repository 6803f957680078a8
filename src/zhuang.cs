using UnityEngine;

/// <summary>
/// Counts a matching object out of the "fenlei" counter when one enters this trigger.
/// </summary>
public class zhuang : MonoBehaviour {
	
	public AudioClip qianshengyin;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider obj)
	{
		// Only an object with the same name as this one counts; others pass through silently.
		if(obj.gameObject.name == gameObject.name)
		{
			AudioSource.PlayClipAtPoint(qianshengyin,gameObject.transform.position);
			gameObject.animation.CrossFade("tiao");
			GameObject.Find("fenlei").GetComponent<fenlei>().a -- ;
			Destroy(obj.gameObject);
		}
	}
}
