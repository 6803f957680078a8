/*
 * Runs a round in which three items are drawn from a shuffled index list and the player must click
 * the one with the largest index. Start launches three coroutines side by side. Shilihua builds
 * the items and computes the target n at once. Kaishi plays the intro and only then turns on input
 * through play. Haidaoshuiji loops idle animations until a correct click sets panding to 4. Items
 * are named by their index, so Update compares the clicked object's name with n, and a match plays
 * a reward sequence and then loads "fenlei".
 */
using UnityEngine;
using System.Collections;
public class zuida : MonoBehaviour {
	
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
	/// Set to 4 on a correct click; any other value lets the idle loop keep playing.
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
	
	bool play;
	/// <summary>
	/// This is also Shuffle's loop counter, so after Start it holds the length of shu.
	/// </summary>
	public int i;
	/// <summary>
	/// Largest of the three drawn indices, and the only name accepted as the right answer.
	/// </summary>
	int n;
	int[] shu ;

	void Start () {
		// With the "addtwo" key six indices are in play, otherwise four, so tt and qianshengyin
		// need that many entries.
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
		// StartCoroutine runs this body up to its first yield straight away, so shu is shuffled
		// and n is set well before Kaishi reads shu.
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

		// Example: a shuffled {2,0,3,1} puts items 2, 0 and 3 in the slots and leaves n at 3;
		// entries after the third are not drawn.
		for(int  k =0 ;k<=2; k++){
			if(shu[k]>n){
				n = shu[k];
				print(n) ;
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

		// Each slot flies in from kaishi with an overshooting ease while growing from zero scale
		// and spinning six full turns over 1.9 s.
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
		
		// Each slot in turn bounces in from 1.2 scale and plays the clip indexed by its own item,
		// one second apart.
		for(int w = 0; w <3 ;w++){
			iTween.ScaleFrom(weizhi[w] ,iTween.Hash("scale" ,new Vector3(1.2f ,1.2f ,1.2f)  ,"time" ,0.5f ,"easetype", iTween.EaseType.easeOutBounce));
			AudioSource.PlayClipAtPoint(qianshengyin[shu[w]],gameObject.transform.position) ;
			yield return new WaitForSeconds (1f);
			iTween.ScaleFrom(weizhi[w] ,iTween.Hash("scale" ,new Vector3(1f,1f,1f)  ,"time" ,0.5f));
		}
		AudioSource.PlayClipAtPoint(langshong , gameObject.transform.position) ;
		// Clicks are ignored until this point, about 9.5 s after Start (2 + 0.5 + 1 + 1.5 + 1.5 +
		// 3).
		play = true;
		
	}
	

	
	void Update () {
		if(play){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitinfo;
			if(Input.GetMouseButtonDown(0)){
				// Only colliders on mylayer within 10000 units count; a hit on a wrong item shakes
				// it vertically instead.
				if (Physics.Raycast(ray,out hitinfo,10000,mylayer)){
					print(hitinfo.collider.gameObject.name);
					if(hitinfo.collider.gameObject.name == n.ToString()){
						
						hitobj = hitinfo.collider.gameObject;
						panding = 4;
						StartCoroutine(Jieshu());
						// Clearing play stops any further clicks once the answer is accepted.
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
		
		// The chosen item flies to jieshu, shrinks to scale 0.2 and spins 2250 degrees, and it is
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
		// GetInt returns 0 when the key is missing, so the first win stores 1.
		int  qq =  PlayerPrefs.GetInt("yanhuashu");
		
		PlayerPrefs.SetInt("yanhuashu",qq+1);
		Application.LoadLevel("fenlei");
		
		
		
	}
	
	IEnumerator Haidaoshuiji () {
		yield return new WaitForSeconds (2f);
		
		if(panding != 4){
			
			// Values run 0–9. A 3 plays "shikao"; every other value first starts "zanli". Then 4
			// switches to "daiji", 5 and 6 play "wen" on zhu with clip 0, 7 plays "jiao" with clip
			// 2 and 8 plays "eduo" with clip 1. Values 0, 1, 2 and 9 only idle.
			int aaa = Random.Range(0,10);
			print(aaa);
			if(aaa == 3){
				haidao.animation.CrossFade("shikao");
				AudioSource.PlayClipAtPoint(haidaoyinxiao[0],gameObject.transform.position) ;
				// Resetting aaa keeps a 3 from matching any of the later tests.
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
		// Each pass waits 4 s in total and starts a new copy of itself, so the loop repeats while
		// the component runs.
		StartCoroutine(Haidaoshuiji());
	}
	
	 void Shuffle(int[] cards)
	{
		// Swaps each position with one drawn from the whole array, so shu stays a permutation and
		// the three drawn indices are always different.
		for (i = 0; i < cards.Length; ++i)
		{
			int card = cards[i];
			int randomIndex = Random.Range(0, cards.Length);
			cards[i] = cards[randomIndex];
			cards[randomIndex] = card;
		}
	}
}
