/*
 * Sets up a round with two different random indices, one for the left side and one for the right,
 * shows three copies of each side's prefab and labels both sides, then plays an intro in which six
 * slots fly out. Haidaoshuiji keeps playing idle animations until the public counter a reaches 0.
 * At that point Update starts the closing sequence once and sets a to -1, which also stops the
 * idle loop.
 */
using UnityEngine;
using System.Collections;
public class fenlei : MonoBehaviour {
	
	public GameObject haidao;
	public GameObject xiangzhi;
	public GameObject zhengge;
	public GameObject[] yingbi;
	public GameObject[] weizhi;
	public Material[] qianshu;
	public Transform zhu1weizhi;
	public Transform zhu2weizhi;
	
	public Transform kaishiweizhi;
	
	public GameObject xiangzhilizhi;
	public GameObject yingbilizhi;
	public GameObject zuozhu;
	public GameObject zuopaizi;
	public GameObject youzhu;
	public GameObject youpaizi;
	
	public AudioClip[] haidaoyinxiao;
	public AudioClip guoguan;
	public AudioClip chu;
	public AudioClip xiangzikai;
	public AudioClip langsong;
	
	public GameObject yanhualiziu;
	
	int aa;
	int bb;
	/// <summary>
	/// Counts down toward the end of the round: 0 makes Update start jieshu, and -1 marks that it
	/// has already started.
	/// </summary>
	public int a = 6;
	
	void Start () {
		StartCoroutine(Haidaoshuiji());
		zhengge.transform.position = new Vector3(0f ,0f ,-9f);
		StartCoroutine(Yibidonghua());
		
		// The two ranges never overlap, so aa is always below bb. With the "addtwo" key aa is 0–2
		// and bb is 3–5; without it aa is 0–1 and bb is 2–3, so yingbi and qianshu need six or
		// four entries.
		if (PlayerPrefs.HasKey("addtwo")) {
			aa = Random.Range(0,3);
			bb = Random.Range(3,6);
		}
		else{
			aa = Random.Range(0,2);
			bb = Random.Range(2,4);
		}
		zuozhu.name = aa.ToString();
		youzhu.name = bb.ToString();
		
		zuopaizi.renderer.material = qianshu[aa];
		youpaizi.renderer.material = qianshu[bb];
		
		// Slots 0–2 get the left prefab and slots 3–5 the right one, so weizhi needs six entries;
		// each copy is named by its index, the same as the matching pillar.
		for(int i = 0 ;i <3 ;i ++){
			GameObject yingbizuo = Instantiate(yingbi[aa]) as GameObject;
			GameObject yingbiyou = Instantiate(yingbi[bb]) as GameObject;
			yingbizuo.transform.parent = weizhi[i].transform;
			yingbiyou.transform.parent = weizhi[i+3].transform;
			yingbizuo.transform.position = weizhi[i].transform.position;
			yingbiyou.transform.position = weizhi[i+3].transform.position;
			yingbizuo.name = aa.ToString();
			yingbiyou.name = bb.ToString();
		}
		
	}
	
	void Update () {
		if(a == 0){
			StartCoroutine(jieshu());
			// Setting -1 keeps jieshu from being started again on later frames.
			a = -1;
		}
		
	}
	
	IEnumerator jieshu () {
		AudioSource.PlayClipAtPoint(guoguan,gameObject.transform.position) ;
		haidao.animation.CrossFade("zhengque");
		yanhualiziu.GetComponent<yanhua>().play = true;
		yield return new WaitForSeconds (10f);
		int  qq =  PlayerPrefs.GetInt("yanhuashu");
		
		PlayerPrefs.SetInt("yanhuashu",qq+1);
		// Int Range leaves out the upper bound, so the next level is "jiajianfa1" or "jiajianfa2".
		int aa = Random.Range(1,3);
		Application.LoadLevel("jiajianfa" + aa.ToString()) ;
	}
	
	IEnumerator Yibidonghua () {
		yield return new WaitForSeconds (2f);
		xiangzhi.animation.CrossFade("kai");
		GameObject xianglizi = Instantiate(xiangzhilizhi) as GameObject;
		xianglizi.transform.parent = kaishiweizhi.transform;
		xianglizi.transform.position = kaishiweizhi.transform.position;
		yield return new WaitForSeconds (2f);
		AudioSource.PlayClipAtPoint(chu,gameObject.transform.position) ;
		Destroy(xianglizi);
		zhengge.transform.position = new Vector3(0.3207341f ,0.3742085f ,-0.9794412f);
		
		for(int i = 0 ;i < 6 ;i ++ ){
			
			// Each slot tweens in from the start position and from zero scale over 0.9 s while
			// turning 2160 degrees about Y, which is six full turns.
			iTween.MoveFrom(weizhi[i] ,iTween.Hash("position" ,kaishiweizhi.position ,"time" ,0.9f));
			iTween.RotateTo(weizhi[i] ,iTween.Hash("rotation" ,new Vector3(0,2160,0) ,"time" ,0.9f));
			iTween.ScaleFrom(weizhi[i] ,iTween.Hash("scale" ,new Vector3(0,0,0) ,"time" ,0.9f));
			
		}
		
		yield return new WaitForSeconds (0.5f);
		
		
		AudioSource.PlayClipAtPoint(langsong ,gameObject.transform.position) ;
	}
	IEnumerator Haidaoshuiji () {
		yield return new WaitForSeconds (2f);
		
		if(a != -1){
			
			// Values run 0–9: 3 plays "shikao" with the first clip, every other value starts
			// "zanli", and 4 then switches to "daiji"; resetting aaa keeps a 3 from matching the
			// later test.
			int aaa = Random.Range(0,10);
			if(aaa == 3){
				haidao.animation.CrossFade("shikao");
				AudioSource.PlayClipAtPoint(haidaoyinxiao[0],gameObject.transform.position) ;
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
			
		}
		
		yield return new WaitForSeconds (2f);
		// Each pass waits 4 s in total and then starts a new copy of itself, so the loop keeps
		// repeating.
		StartCoroutine(Haidaoshuiji());
	}
}
