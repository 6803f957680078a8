/*
 * Runs a pair-matching round. After a delay, it opens a chest and picks three card values from a
 * shuffled pool, then deals two copies of each into six slots. Update turns up two clicked cards
 * at a time. A matching pair on different slots goes to DZJ, which flies the cards off, destroys
 * them and counts the pair in pp. Any other pair goes to DENGDAI, which turns both cards back.
 * When pp reaches 3, Jieshu plays the win sequence and loads the next scene. Haidaoshuiji loops on
 * its own, playing random idle animations and sounds.
 */
using UnityEngine;
using System.Collections;

public class main : MonoBehaviour {
	/// <summary>
	/// Card prefabs indexed by card value; the deal reads indices 0–3, or 0–5 when the "addtwo" key
	/// is saved.
	/// </summary>
	public   GameObject[] tt;
	/// <summary>
	/// Gates click handling in Update; DZJ and DENGDAI clear it while a pair is being resolved and
	/// set it again when done.
	/// </summary>
	public   bool  playp;
	/// <summary>
	/// Six slot objects; each dealt card becomes a child of one slot and takes that slot's layer.
	/// </summary>
	public GameObject [] weizhi;
	public GameObject zhu;
	public GameObject haidao;


	public GameObject xiangzhi;
	public Transform zhaodian;
	


	public Transform kaishiweizhi;
	public  GameObject fangguang;
	public GameObject weixing;
	GameObject lizi;
	GameObject weixing2;
	GameObject weixing1;

	public GameObject yanhualiziu;
	
	public LayerMask mylayer;
	
	int k;
	int n;
	/// <summary>
	/// Click state: 0 means the next click picks the first card, 1 means it picks the second.
	/// </summary>
	int dian;
	/// <summary>
	/// Counts matched pairs; at 3 Update starts Jieshu and sets 4, so Jieshu starts only once and
	/// Haidaoshuiji stops animating.
	/// </summary>
	int pp;
	
	Transform ty1;
	Transform ty2;
	GameObject h1;
	GameObject h2;
	
	RaycastHit hit;
	Ray cam;
	public AudioClip[] zhuyinxiao;
	public AudioClip[] haidaoyinxiao;
	public AudioClip dui;
	public AudioClip chu;
	public AudioClip diaoqian;
	public AudioClip guoguan;
	public AudioClip xiangzikai;
	public AudioClip langdu;
	
	public  Texture2D cameraTexture;
	
	int[] a;

	void  Start ()
	{
	
		iTween.CameraFadeAdd (cameraTexture,200);
		StartCoroutine (shilihua());
		StartCoroutine (Haidaoshuiji());
	}
	
	IEnumerator shilihua ()
	{
		yield return new WaitForSeconds (2.0f);

		
		xiangzhi.animation.CrossFade("kai");
		
		lizi = (GameObject)Instantiate(fangguang);
		lizi.transform.parent = kaishiweizhi.parent;
		lizi.transform.position = kaishiweizhi.position;
		
		yield return new WaitForSeconds(1.0f);

		AudioSource.PlayClipAtPoint(chu,gameObject.transform.position);

		

		// The saved "addtwo" key widens the value pool from four to six.
		if(PlayerPrefs.HasKey("addtwo"))
		{
			a=new int[]{0,1,2,3,4,5};
		}
		
		else{
			a=new int[]{0,1,2,3};
		}
		
	
		
		Shuffle(a);
		// Only three values are used, each twice, e.g. a shuffled to {2,0,3,1} gives {2,2,0,0,3,3}
		// before the second shuffle places them.
		int[] aa=new int[6]{a[0],a[0],a[1],a[1],a[2],a[2]};
		
		Shuffle(aa);
	
		for(int i=0;i<6;i++) {
			
			GameObject pl = (GameObject)Instantiate(tt[aa[i]]);	
			pl.transform.parent = weizhi[i].transform;
			// The click raycast filters by mylayer, so the card must sit on a layer that mask
			// includes, here copied from its slot.
			pl.layer = weizhi[i].layer;
			pl.transform.localPosition=new Vector3(0,0,0);
			iTween.ScaleFrom(pl,iTween.Hash("scale",new Vector3(0.3f,0.3f,0.3f),"time",0.9));
			iTween.MoveFrom(pl,iTween.Hash("position",kaishiweizhi,"time",0.9f));
			// The value string becomes the name, and Update compares names to decide a match.
			pl.name=aa[i].ToString() ;
			k++;
		}
		
		yield return new WaitForSeconds(0.5f);
		xiangzhi.animation.CrossFade("guan");
	
		Destroy(lizi);
		yield return new WaitForSeconds(1.0f);
		AudioSource.PlayClipAtPoint(langdu,gameObject.transform.position);
	}

	void  Update ()
	{
		if (playp == true) {
			cam = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonDown (0) && Physics.Raycast (cam,out hit,100,mylayer)) {
				// The first click records the card and returns, so the match test below only runs
				// once a second card is picked.
				if (dian == 0) {
					ty1 = hit.collider.gameObject.transform.parent;
					h1 = hit.collider.gameObject;
					xuanzhuan (h1);
					dian = 1;
					return;
				} else if (dian == 1) {
					ty2 = hit.collider.gameObject.transform.parent;
					h2 = hit.collider.gameObject;
					xuanzhuan (h2);
					dian = 0;
					print ("bb");
				}
							
				// Equal names with the same parent mean the same card was clicked twice, which is
				// handled like a mismatch and turned back.
				if (h1.name == h2.name) {
					if (ty1 != ty2) {
						StartCoroutine (DZJ ());
						return;
					} else if (ty1 == ty2) {
						StartCoroutine (DENGDAI ());
					}
				}
							
				if (h1.name != h2.name) {
					StartCoroutine (DENGDAI ());
				}
			}
		}

		if (pp == 3) {
			StartCoroutine (Jieshu());
			pp=4;
		}
	}
	

	
	/// <summary>
	/// Resolves a match: it pulses both cards, spawns an effect on each, then flies, shrinks and
	/// spins them to zhaodian before destroying them. Clicks stay blocked throughout.
	/// </summary>
	IEnumerator DZJ() {
		playp = false;
		yield return new WaitForSeconds (0.5f);
		
		iTween.ScaleTo(h1,iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.9));
		iTween.ScaleTo(h2,iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.9));
		
		AudioSource.PlayClipAtPoint(dui,gameObject.transform.position);
		
		yield return new WaitForSeconds (0.5f);

		iTween.ScaleTo(h1,iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),"time",0.9));
		iTween.ScaleTo(h2,iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),"time",0.9));
		
		yield return new WaitForSeconds(0.3f);
		
		AudioSource.PlayClipAtPoint(diaoqian,gameObject.transform.position);
		
		weixing2=(GameObject)Instantiate(weixing);
		weixing2.transform.parent=h1.transform;
		weixing2.transform.position=h1.transform.position;
		
		weixing1=(GameObject)Instantiate(weixing);
		weixing1.transform.parent=h2.transform;
		weixing1.transform.position=h2.transform.position;
		
		iTween.MoveTo(h1,iTween.Hash("position",zhaodian.position,"time",1.9));
		iTween.MoveTo(h2,iTween.Hash("position",zhaodian.position,"time",1.9));
		iTween.ScaleTo(h1,iTween.Hash("scale",new Vector3(0.5f,0.5f,0.5f),"time",1.9));
		iTween.ScaleTo(h2,iTween.Hash("scale",new Vector3(0.5f,0.5f,0.5f),"time",1.9));
		// 1170 degrees is three and a quarter turns around Y during the 1.9 second flight.
		iTween.RotateTo(h1,iTween.Hash("rotation",new Vector3(0,1170,0),"time",1.9f));
		iTween.RotateTo(h2,iTween.Hash("rotation",new Vector3(0,1170,0),"time",1.9f));
		
		
		yield return new WaitForSeconds(0.5f);
		zhu.animation.CrossFade("tiao");
		
		
		yield return new WaitForSeconds(0.2f);
		// The cards are destroyed 0.7 seconds after the 1.9 second flight starts.
		Destroy(h1);
		Destroy(h2);
		
		


		// The pair is counted only at the end, and Update reacts when this reaches 3.
		pp++;
		playp = true;
	}
	
	/// <summary>
	/// Blocks clicks, waits 0.5 seconds so the second card is seen, then turns both cards
	/// face-back.
	/// </summary>
	IEnumerator DENGDAI() {
		playp = false;
		yield return new WaitForSeconds (0.5f);
		print ("ll");
		zhuanhui (h1);
		zhuanhui (h2);
		
		playp=true;
	}

	IEnumerator Haidaoshuiji() {
		yield return new WaitForSeconds (2.0f);

			if (pp != 4) {
				// Random.Range with ints excludes the upper bound, so aaa is 0–9; only 3 through 8
				// pick a special animation.
				int aaa = Random.Range (0, 10);

				if (aaa == 3) {
					haidao.animation.CrossFade ("shikao");
					AudioSource.PlayClipAtPoint (haidaoyinxiao [0], gameObject.transform.position);
					aaa = 0;
				} else {
					// Any value but 3 first crossfades to "zanli", so 4 to 8 then override it, and
					// 0, 1, 2 and 9 stay on "zanli".
					haidao.animation.CrossFade ("zanli", 2.0f);
				}

				if (aaa == 4) {
					haidao.animation.CrossFade ("daiji");
					AudioSource.PlayClipAtPoint (haidaoyinxiao [1], gameObject.transform.position);
					aaa = 0;
				}

				// Values 5 and 6 do the same thing, which gives that reaction double the weight.
				if (aaa == 5) {
					AudioSource.PlayClipAtPoint (zhuyinxiao [0], gameObject.transform.position);
					zhu.animation.CrossFade ("wen");
					aaa = 0;
				}

				if (aaa == 6) {
					AudioSource.PlayClipAtPoint (zhuyinxiao [0], gameObject.transform.position);
					zhu.animation.CrossFade ("wen");
					aaa = 0;
				}


				if (aaa == 7) {
					AudioSource.PlayClipAtPoint (zhuyinxiao [2], gameObject.transform.position);
					zhu.animation.CrossFade ("jiao");
					aaa = 0;
				}

				if (aaa == 8) {
					AudioSource.PlayClipAtPoint (zhuyinxiao [1], gameObject.transform.position);
					zhu.animation.CrossFade ("eduo");
					aaa = 0;
				}

			}
			yield return new WaitForSeconds (2.0f);
			// It restarts itself, about every 4 seconds, and keeps rescheduling even after pp
			// reaches 4.
			StartCoroutine (Haidaoshuiji ());

		
	}
	
			IEnumerator Jieshu()
			{
		
		
		
				AudioSource.PlayClipAtPoint(zhuyinxiao[3],gameObject.transform.position);
				// Looping "tiao" keeps the character jumping through the celebration.
				zhu.animation["tiao"].wrapMode = WrapMode.Loop;
				haidao.animation.CrossFade("zhengque");
				zhu.animation.CrossFade("tiao");
		
				AudioSource.PlayClipAtPoint(guoguan,gameObject.transform.position);
				yanhualiziu.GetComponent<yanhua>().play = true;
	
				yield return new WaitForSeconds (3.5f);
				haidao.animation.CrossFade("zanli");
				yield return new WaitForSeconds (6.0f);
				// GetInt gives 0 for a missing key, so the first win stores 1.
				int qq=PlayerPrefs.GetInt("yanhuashu");
				PlayerPrefs.SetInt("yanhuashu",qq+1);
				// The scene change comes 9.5 seconds after the celebration starts.
				Application.LoadLevel("pintu3");
	
	
			}
	
	
	/// <summary>
	/// Turns a card face-up by rotating it to 180 degrees on Y over 0.9 seconds.
	/// </summary>
	void  xuanzhuan ( GameObject  obj  ){
		iTween.RotateTo(obj,iTween.Hash("rotation",new Vector3(0,180,0),"time",0.9));
	
	}


	/// <summary>
	/// Turns a card back to 0 degrees on Y.
	/// </summary>
	void  zhuanhui (GameObject  obj  ){
	
		iTween.RotateTo(obj,iTween.Hash("rotation",new Vector3(0,0,0),"time",0.9));
	}
	
	
	
	
	
	
	
	
	//洗纸牌的算法
	
	void   Shuffle ( int [] cards  ){
	
		// Swaps each position with a random index across the whole array, shuffling the values in
		// place.
		for (int i =0;i<cards.Length;i++){
			
			int temp =cards[i];
			int ran =Random.Range(0,cards.Length);
			
			cards[i]=cards[ran];
			cards[ran]=temp;
		}
	
	
	
	
	
	
	
	}

	
}
