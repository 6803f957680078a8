/*
 * Runs a timed coin-spotting round. Start picks a target value a and builds kaishi: the target
 * plus two values drawn from the rest. donghuakaishi announces the target, then emits nine waves
 * through Ybichu. Each wave shuffles kaishi and sends one coin per entry across the screen. Update
 * counts clicks on coins named after the target in jishu and hands each hit coin to jieshudonghua.
 * The final count is then shown, voiced, and followed by fireworks and a scene load.
 */
using UnityEngine;
using System.Collections;

public class paopao : MonoBehaviour {
	public GameObject haidao;
	public GameObject  zhu;
	
	/// <summary>
	/// Coin prefabs indexed by value, so they must cover 0–3, or 0–5 with "addtwo".
	/// </summary>
	public GameObject[] yingbi;
	/// <summary>
	/// Three waypoints for the fan-out and three end points for the long drift, one per kaishi
	/// entry.
	/// </summary>
	public Transform[] weizhi;
	public Transform[] jieshuweizhi;
	
	
	public GameObject paolizi;
	public LayerMask mylayer;
	public Transform jieshuweizhi2;
	RaycastHit hit;
	
	/// <summary>
	/// jjj holds the non-target values; kaishi holds the three values of each wave.
	/// </summary>
	ArrayList jjj = new ArrayList();
	ArrayList kaishi = new ArrayList();
	GameObject dianjiwuti;
	
	public GameObject paolizi2;
	public GameObject tiao;
	public GameObject shuzi;
	
	public GameObject yanhualiziu;
	
	public AudioClip diaoqian;
	public AudioClip[] qianshu;
	public AudioClip[] langdu;
	public AudioClip cuipao;
	public AudioClip cuowupaopao;
	public AudioClip paopo;
	public AudioClip[] shu;
	public AudioClip guoguan;
	
	Ray cam;
	

	/// <summary>
	/// a is the target value; jishu counts correct clicks.
	/// </summary>
	int a;
	int jishu;
	
	/// <summary>
	/// Refreshed every frame from jieshuweizhi2, where collected coins fly to.
	/// </summary>
	Vector3 ll;
	public Transform kaishiweizhi;
	
	// Use this for initialization
	void Start () {
	





		
		if(PlayerPrefs.HasKey("addtwo"))
		{
			for(int i=0;i<6;i++)
			{
				jjj.Add(i);
			}
			 a=Random.Range(0,6);
			
			// Remove compares boxed ints by value, so the target leaves the pool and appears in
			// kaishi exactly once.
			jjj.Remove(a);
			
			for(int i=0;i<3;i++)
			{
				if(i == 0)
				{
					kaishi.Add(a);
				}
				else
				{
					// Indices 0–4 cover the five remaining values; the two picks may repeat.
					kaishi.Add(jjj[Random.Range(0,5)]);
				}
		
			}
		}
		
		else{
			for(int i=0;i<4;i++)
			{
				jjj.Add(i);
			}
			a=Random.Range(0,4);
			
			jjj.Remove(a);
			
			for(int i=0;i<3;i++)
			{
				if(i == 0)
				{
					kaishi.Add(a);
				}
				else
				{
					// Example: a = 2 leaves {0,1,3}, so kaishi could be {2,3,3}.
					kaishi.Add(jjj[Random.Range(0,3)]);
				}
				
			}
		}

		
		// The banner shows the target, e.g. "guan6_2" for a = 2.
		tiao.GetComponentInChildren<UISprite>().spriteName="guan6_"+a.ToString();

		
		StartCoroutine (donghuakaishi());
	}
	
	// Update is called once per frame
	void Update () {
		ll=jieshuweizhi2.transform.position;
		cam = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown (0)) {

			
			if (Physics.Raycast (cam ,out hit,1000,mylayer)){
				
				print("llllllllllll");
				
				
				// Coins are named after their value, so only target coins match.
				if(hit.collider.gameObject.name==a.ToString())
				{
					
					dianjiwuti=hit.collider.gameObject;
					// Disabling the collider stops the same coin from being counted twice.
					dianjiwuti.collider.enabled=false;
					
					
					
					iTween.ShakeScale(shuzi,iTween.Hash("amount",new Vector3(30,30,1),"time",0.5f));
					
					jishu++;
					// The counter sprite follows the count, e.g. "shuzi_1" after the first hit.
					shuzi.GetComponentInChildren<UISprite>().spriteName="shuzi_"+jishu.ToString();
					
					AudioSource.PlayClipAtPoint(paopo,gameObject.transform.position);
					AudioSource.PlayClipAtPoint(qianshu[a],gameObject.transform.position);
					
					
					StartCoroutine(jieshudonghua(dianjiwuti));
					
					
					
				}
				else{
					
					iTween.ShakeScale(hit.collider.gameObject,iTween.Hash("amount",new Vector3(0.5f,0.5f,1),"time",1.0f));
					AudioSource.PlayClipAtPoint(cuowupaopao,gameObject.transform.position);
					
				}

				
				
			}
		}

	}
	
	
	/// <summary>
	/// Bursts an effect at the coin, sends it shrinking and spinning (2520 degrees, seven turns)
	/// toward ll, and destroys it after 0.5 seconds.
	/// </summary>
	IEnumerator jieshudonghua(GameObject dianjiwuti) {
		
		GameObject paolizichu=Instantiate(paolizi2) as GameObject;
		
		paolizichu.transform.position=dianjiwuti.transform.position;
		
		iTween.MoveTo(dianjiwuti,iTween.Hash("position",ll,"time",0.9f));
		
		// The coin is also placed at ll directly.
		dianjiwuti.transform.position=ll;
		
	
		
		iTween.ScaleTo(dianjiwuti,iTween.Hash("scale",new Vector3(0.5f,0.5f,0.5f),"time",0.9f));
		
		iTween.RotateTo(dianjiwuti,iTween.Hash("rotation",new Vector3(0,2520,0),"time",0.9f));
		
		yield return new WaitForSeconds(0.5f);
		
		AudioSource.PlayClipAtPoint(diaoqian,gameObject.transform.position);
		
		
		zhu.animation.CrossFade("tiao");
		Destroy(dianjiwuti);
		
	}
	
	/// <summary>
	/// Drives the whole round: narration, nine coin waves, the count reveal, fireworks, then the
	/// saved counter and the scene load.
	/// </summary>
	IEnumerator donghuakaishi() {

		yield return new WaitForSeconds(3f);
		AudioSource.PlayClipAtPoint(langdu[a],gameObject.transform.position);
		
		haidao.animation.Play("kaiqiang");
		
		yield return new WaitForSeconds(2.7f);
		// Seven waves 1.6 seconds apart, then two more at 2.2 and 3 second gaps, make nine waves
		// in total.
		for(int i=0;i<7;i++)
		{
			AudioSource.PlayClipAtPoint(cuipao,gameObject.transform.position);
			StartCoroutine(Ybichu());
			yield return new WaitForSeconds(1.6f);
		}
		
		AudioSource.PlayClipAtPoint(cuipao,gameObject.transform.position);
		StartCoroutine(Ybichu());
		yield return new WaitForSeconds(2.2f);
		
		AudioSource.PlayClipAtPoint(cuipao,gameObject.transform.position);
		StartCoroutine(Ybichu());
		yield return new WaitForSeconds(3f);
		
		iTween.MoveTo(shuzi,iTween.Hash("position",new Vector3(0,0,0),"time",0.9f));
		iTween.ScaleTo(shuzi,iTween.Hash("scale",new Vector3(170,170,1),"time",0.9f));
		
		yield return new WaitForSeconds(1.5f);
		iTween.ShakeScale(shuzi,iTween.Hash("amount",new Vector3(60,60,1),"time",0.5f));
		// Each wave holds one target coin, so jishu is at most 9 and shu needs clips for 0–9.
		AudioSource.PlayClipAtPoint(shu[jishu],gameObject.transform.position);
		
		
		yield return new WaitForSeconds(1.5f);
		yanhualiziu.GetComponent<yanhua>().play = true;
			AudioSource.PlayClipAtPoint(guoguan,gameObject.transform.position);
		yield return new WaitForSeconds(10f);


		int qq=PlayerPrefs.GetInt("yanhuashu");
		PlayerPrefs.SetInt("yanhuashu",qq+1);
		// Like the pair round, a finished round adds one to "yanhuashu" before loading the next
		// scene.
		Application.LoadLevel("fanghua");
	}
	/// <summary>
	/// Emits one wave: after reshuffling kaishi, it spawns a coin for each entry at kaishiweizhi
	/// and fans them out over 0.4 seconds. It then sends them on 6 second drifts that start
	/// staggered by 0.2 and 0.1 seconds.
	/// </summary>
	IEnumerator Ybichu()
	{
		
		Shuffle();
		

		
		GameObject pao=Instantiate(paolizi) as GameObject;
		
		// The casts rely on kaishi holding boxed ints.
		GameObject yy=Instantiate(yingbi[(int)kaishi[0]]) as GameObject;
		yy.name=kaishi[0].ToString();
		yy.transform.position=kaishiweizhi.position;
		
		
		GameObject yy1=Instantiate(yingbi[(int)kaishi[1]]) as GameObject;
		yy1.name=kaishi[1].ToString();
		
		yy1.transform.position=kaishiweizhi.position;
		
		GameObject yy2=Instantiate(yingbi[(int)kaishi[2]]) as GameObject;
		yy2.name=kaishi[2].ToString();
		yy2.transform.position=kaishiweizhi.position;
		
		iTween.ScaleFrom(yy,iTween.Hash("scale",new Vector3(0f,0f,0f),"time",0.4f,"easetype",iTween.EaseType.easeInOutSine));
		
		iTween.ScaleFrom(yy1,iTween.Hash("scale",new Vector3(0f,0f,0f),"time",0.4f,"easetype",iTween.EaseType.easeInOutCubic));
		
		iTween.ScaleFrom(yy2,iTween.Hash("scale",new Vector3(0f,0f,0f),"time",0.4f,"easetype",iTween.EaseType.easeInOutExpo));
		
		iTween.MoveTo(yy,iTween.Hash("position",weizhi[0],"time",0.4f,"easetype",iTween.EaseType.easeInOutQuad));
		
		iTween.MoveTo(yy1,iTween.Hash("position",weizhi[1],"time",0.4f,"easetype",iTween.EaseType.easeInOutQuad));
		
		iTween.MoveTo(yy2,iTween.Hash("position",weizhi[2],"time",0.4f,"easetype",iTween.EaseType.easeInOutQuad));
		
		
		yield return new WaitForSeconds(0.4f);
		
		iTween.MoveTo(yy,iTween.Hash("position",jieshuweizhi[0],"time",6f,"easetype",iTween.EaseType.easeInOutQuad));
		

		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(yy1,iTween.Hash("position",jieshuweizhi[1],"time",6f,"easetype",iTween.EaseType.easeInOutQuad));
		

		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(yy2,iTween.Hash("position",jieshuweizhi[2],"time",6f,"easetype",iTween.EaseType.easeInOutQuad));
		
		
	}
	//洗纸牌的算法
	
	void Shuffle(){
		// Ten times it moves a random entry to the end, e.g. picking index 0 of {2,0,3} gives
		// {0,3,2}.
		for (int i = 0; i < 10; ++i)
		{
			int ran =Random.Range(0,kaishi.Count);
			int temp =(int)kaishi[ran];
			kaishi.RemoveAt(ran);
			kaishi.Add(temp);

		}
	}
	
	
	
}
