/*
 * Runs a round in which three items are drawn from a shuffled index list and the player must click
 * the one with the smallest index. Start launches three coroutines together. Shilihua creates the
 * items and fixes the target n immediately. Kaishi plays the intro and only then sets play to
 * accept clicks. Haidaoshuiji loops idle animations until a correct click sets panding to 4. Every
 * item is named by its index, so Update compares the clicked object's name with n, and a match
 * plays a reward sequence and then loads "fenlei".
 */
using UnityEngine;
using System.Collections;
public class zuixiao : MonoBehaviour {
	
	public GameObject[] tt;
	public GameObject[] weizhi;
	public GameObject zhu ;
	public GameObject haidao ;
	public GameObject xiangzhi ;
	public Transform kaishi ;
	public GameObject yingbilizi;
	public GameObject xiangzhilizhi;
	public LayerMask mylayer;
	public Transform jieshu;
	
	private GameObject hitobj;
	/// <summary>
	/// Becomes 4 once the right item is clicked, which ends the idle loop.
	/// </summary>
	private int panding;
	
	public GameObject yanhualiziu;
	
	
	GameObject tt0;
	GameObject tt1;
	GameObject tt2;
	
	public AudioClip[] zhuyinxiao;
	public AudioClip[] haidaoyinxiao;
	public AudioClip dui;
	public AudioClip chu;
	public AudioClip diaoqian;
	public AudioClip[] qianshengyin;
	public AudioClip guoguan;
	public AudioClip langshong;
	
	/// <summary>
	/// Starting value for the minimum search; three different indices from 0–5 have a minimum of at
	/// most 3, so 5 is always replaced.
	/// </summary>
	int n = 5;
	
	bool play;
	/// <summary>
	/// This is also Shuffle's loop counter, so after Start it equals the length of shu.
	/// </summary>
	public int i;

	int[] shu ;

	void Start () {
		// Six indices with the "addtwo" key, otherwise four, so tt and qianshengyin need that many
		// entries.
		if (PlayerPrefs.HasKey("addtwo")) {
			shu = new int[] {0,1,2,3,4,5};
		}
		else{
			shu = new int[] {0,1,2,3} ;
		}
		StartCoroutine(Kaishi());
		StartCoroutine(Shilihua());
		StartCoroutine(Haidaoshuiji());
	}

	IEnumerator Shilihua () {
		// StartCoroutine runs this body up to its first yield immediately, so the shuffle and n
		// are ready long before Kaishi reads shu.
		Shuffle(shu);
		tt0 = Instantiate(tt[shu[0]]) as GameObject;
		tt1 = Instantiate(tt[shu[1]]) as GameObject;
		tt2 = Instantiate(tt[shu[2]]) as GameObject;
		tt0.name = shu[0].ToString();
		tt1.name = shu[1].ToString();
		tt2.name = shu[2].ToString();
		tt0.transform.parent = weizhi[0].transform;
		tt1.transform.parent = weizhi[1].transform;
		tt2.transform.parent = weizhi[2].transform;
		tt0.transform.position = weizhi[0].transform.position;
		tt1.transform.position = weizhi[1].transform.position;
		tt2.transform.position = weizhi[2].transform.position;
		
		// Example: a shuffled {4,1,3,0,2,5} puts items 4, 1 and 3 in the slots and leaves n at 1;
		// entries after the third are never drawn.
		for(int  k =0 ;k<=2; k++){
			if(shu[k]<n){
				n = shu[k];
				print("n" + n) ;
			}
		}

		yield return new WaitForSeconds (0.5f);
		
		
	}
	
	IEnumerator Kaishi () {
		yield return new WaitForSeconds (2f);
		gameObject.transform.position = new Vector3(0f ,0f ,5f) ;
		yield return new WaitForSeconds (0.5f);
		xiangzhi.animation.CrossFade("kai");
		GameObject xiangzhili = Instantiate(xiangzhilizhi) as GameObject;
		xiangzhili.transform.parent = xiangzhi.transform;
		xiangzhili.transform.position = kaishi.transform.position;
		
		
		
		yield return new WaitForSeconds (1f);
		
		Destroy(xiangzhili);
		AudioSource.PlayClipAtPoint(chu,gameObject.transform.position) ;
		
		gameObject.transform.position = new Vector3(0.3207341f ,0.3742085f ,-0.9794412f) ;
		
		GameObject lizi1 = Instantiate(yingbilizi) as GameObject;
		lizi1.transform.position = weizhi[0].transform.position;
		lizi1.transform.parent = weizhi[0].transform;
		GameObject lizi2 = Instantiate(yingbilizi) as GameObject;
		lizi2.transform.position = weizhi[1].transform.position;
		lizi2.transform.parent = weizhi[1].transform;
		GameObject lizi3 = Instantiate(yingbilizi) as GameObject;
		lizi3.transform.position = weizhi[2].transform.position;
		lizi3.transform.parent = weizhi[2].transform;
		
		// Slots fly in from kaishi with an overshooting ease, grow from zero scale and spin six
		// full turns over 1.9 s.
		iTween.MoveFrom(weizhi[0],iTween.Hash("position" , kaishi,"time" ,0.9 ,"easetype" ,iTween.EaseType.easeInBack));
		iTween.MoveFrom(weizhi[1],iTween.Hash("position" , kaishi,"time" ,0.9 ,"easetype" ,iTween.EaseType.easeInBack));
		iTween.MoveFrom(weizhi[2],iTween.Hash("position" , kaishi,"time" ,0.9 ,"easetype" ,iTween.EaseType.easeInBack));
		
		iTween.ScaleFrom(weizhi[0],iTween.Hash("scale" ,new Vector3(0,0,0) ,"time" ,0.9));
		iTween.ScaleFrom(weizhi[1],iTween.Hash("scale" ,new Vector3(0,0,0) ,"time" ,0.9));
		iTween.ScaleFrom(weizhi[2],iTween.Hash("scale" ,new Vector3(0,0,0) ,"time" ,0.9));
		
		iTween.RotateTo(weizhi[0] ,iTween.Hash("rotation" ,new Vector3(0f ,2160f,0f) ,"time" ,1.9f));
		iTween.RotateTo(weizhi[1] ,iTween.Hash("rotation" ,new Vector3(0f ,2160f,0f) ,"time" ,1.9f));
		iTween.RotateTo(weizhi[2] ,iTween.Hash("rotation" ,new Vector3(0f ,2160f,0f) ,"time" ,1.9f));
		yield return new WaitForSeconds (1.5f);
		xiangzhi.animation.CrossFade("guan");
		Destroy(lizi1);
		Destroy(lizi2);
		Destroy(lizi3);
		yield return new WaitForSeconds (1.5f);

		// Each slot bounces in from 1.2 scale in turn and plays the clip indexed by its item, one
		// second apart.
		for(int v = 0; v <3 ;v++){
			iTween.ScaleFrom(weizhi[v] ,iTween.Hash("scale" ,new Vector3(1.2f ,1.2f ,1.2f)  ,"time" ,0.5f ,"easetype", iTween.EaseType.easeOutBounce));
			AudioSource.PlayClipAtPoint(qianshengyin[shu[v]],gameObject.transform.position) ;
			yield return new WaitForSeconds (1f);
			iTween.ScaleFrom(weizhi[v] ,iTween.Hash("scale" ,new Vector3(1f,1f,1f)  ,"time" ,0.5f));
		}
		AudioSource.PlayClipAtPoint(langshong , gameObject.transform.position) ;
		// Input opens only here, about 9.5 s after Start (2 + 0.5 + 1 + 1.5 + 1.5 + 3).
		play = true;
		
	}
	
	
	
	void Update () {
		if(play){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitinfo;
			if(Input.GetMouseButtonDown(0)){
				// Only colliders on mylayer within 10000 units are hit; a wrong item shakes
				// vertically and the round continues.
				if (Physics.Raycast(ray,out hitinfo,10000,mylayer)){
					print(hitinfo.collider.gameObject.name);
					if(hitinfo.collider.gameObject.name == n.ToString()){
						
						hitobj = hitinfo.collider.gameObject;
						panding = 4;
						StartCoroutine(Jieshu());
						// Clearing play blocks further clicks after the correct one.
						play = false;
						
					}
					else{
						iTween.ShakePosition(hitinfo.collider.gameObject ,iTween.Hash("amount" , new Vector3(0f,0.1f,0f) ,"time"  ,0.9f));
					}
					
				}
			}
		}
	}
	IEnumerator Jieshu () {
		yield return new WaitForSeconds (0.2f);
		AudioSource.PlayClipAtPoint(dui,gameObject.transform.position) ;
		
		GameObject jieshulizi = Instantiate(yingbilizi) as GameObject;
		jieshulizi.transform.parent = hitobj.transform;
		jieshulizi.transform.position = hitobj.transform.position;
		
		// The chosen item moves to jieshu, shrinks to scale 0.2 and turns 2250 degrees, and it is
		// destroyed about 0.7 s later.
		iTween.MoveTo(hitobj,iTween.Hash("position",jieshu,"time" ,0.9));
		iTween.ScaleTo(hitobj,iTween.Hash("scale" ,new Vector3(0.2f ,0.2f ,0.2f) ,"time" ,1.5f));
		iTween.RotateTo(hitobj,iTween.Hash("rotation" ,new Vector3(0,2250,0),"time" ,1.5f));
		
		yield return new WaitForSeconds (0.5f);
		haidao.animation.CrossFade("zhengque");
		zhu.animation["tiao"].wrapMode = WrapMode.Loop;
		zhu.animation.CrossFade("tiao");
		
		yield return new WaitForSeconds (0.2f);
		AudioSource.PlayClipAtPoint(guoguan,gameObject.transform.position) ;
		
		
		yanhualiziu.GetComponent<yanhua>().play = true;
		Destroy(hitobj);
		
		yield return new WaitForSeconds (10f);
		// GetInt gives 0 for a missing key, so the first win stores 1.
		int  qq =  PlayerPrefs.GetInt("yanhuashu");
		
		PlayerPrefs.SetInt("yanhuashu",qq+1);
		Application.LoadLevel("fenlei");
		
		
		
	}
	
	
	IEnumerator Haidaoshuiji () {
		yield return new WaitForSeconds (2f);
		
		if(panding != 4){
			
			// Values run 0–9. A 3 plays "shikao"; any other value starts "zanli" first. Then 4
			// plays "daiji", 5 and 6 play "wen" on zhu with clip 0, 7 plays "jiao" with clip 2 and
			// 8 plays "eduo" with clip 1. Values 0, 1, 2 and 9 leave only "zanli".
			int aaa = Random.Range(0,10);
			if(aaa == 3){
				haidao.animation.CrossFade("shikao");
				AudioSource.PlayClipAtPoint(haidaoyinxiao[0],gameObject.transform.position) ;
				// Resetting aaa stops a 3 from matching any later test.
				aaa = 0;
			}
			else{
				haidao.animation.CrossFade("zanli" ,2f);
			}
			if(aaa == 4){
				haidao.animation.CrossFade("daiji");
				AudioSource.PlayClipAtPoint(haidaoyinxiao[1],gameObject.transform.position) ;
				aaa = 0;
			}
			if(aaa == 5){
				AudioSource.PlayClipAtPoint(zhuyinxiao[0],gameObject.transform.position) ;
				zhu.animation.CrossFade("wen");
				aaa = 0;
			}
			if(aaa == 6){
				AudioSource.PlayClipAtPoint(zhuyinxiao[0],gameObject.transform.position) ;
				zhu.animation.CrossFade("wen");
				aaa = 0;
			}
			if(aaa == 7){
				AudioSource.PlayClipAtPoint(zhuyinxiao[2],gameObject.transform.position) ;
				zhu.animation.CrossFade("jiao");
				aaa = 0;
			}
			if(aaa == 8){
				AudioSource.PlayClipAtPoint(zhuyinxiao[1],gameObject.transform.position) ;
				zhu.animation.CrossFade("eduo");
				aaa = 0;
			}
			
		}
		
		yield return new WaitForSeconds (2f);
		// Each pass waits 4 s in total and starts a new copy of itself, so the idle loop repeats.
		StartCoroutine(Haidaoshuiji());
	}
	
	void Shuffle(int[] cards)
	{
		// Swaps each position with a random one from the whole array, so shu stays a permutation
		// and the three drawn indices are always different.
		for (i = 0; i < cards.Length; ++i)
		{
			int card = cards[i];
			int randomIndex = Random.Range(0, cards.Length);
			cards[i] = cards[randomIndex];
			cards[randomIndex] = card;
		}
	}
}
