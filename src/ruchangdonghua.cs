using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the box and moves the first slot in from kaishiweizhi.
/// </summary>
public class ruchangdonghua : MonoBehaviour {
	public GameObject[] weizhi;
	public GameObject xiangzhi;
	public Transform kaishiweizhi;
	// Use this for initialization
	void Start () {
		print("gunnnnnn");
		StartCoroutine (DZJ());
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator DZJ() {
		xiangzhi.animation.CrossFade("kai");
		yield return new WaitForSeconds(0.1f);
		iTween.MoveFrom(weizhi[0],iTween.Hash("position",kaishiweizhi,"time",0.9f));
	}
}
