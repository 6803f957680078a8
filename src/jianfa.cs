/*
 * Runs the same round flow as the five-slot scene: row slots fly in and pulse with clips, three
 * candidates appear, and a click on the candidate named after the answer starts the ending
 * sequence and loads another scene. The table here has six rows, and the candidate pool holds 0 to
 * 4 with 2 listed twice, so the answer and decoys come from different values. Start sets shuijiti
 * before shangmiankaishi and dananchu read it. kaishidonghua enables play, Update passes a correct
 * hit to zou, and Haidaoshuiji cycles idle animations until zou clears animotionplay.
 */
using UnityEngine;
using System.Collections;

public class jianfa : MonoBehaviour {
	//-----物体栏-----
	public GameObject haidao;
	public GameObject zhu;
	public GameObject xiangzhi;
	/// <summary>
	/// Needs at least nine entries: table values reach 8 and candidate values reach 4.
	/// </summary>
	public GameObject[] yingbi;
	public GameObject[] weizhi;
	public GameObject[] xiamianweizhi;
	public GameObject jiahao;
	public GameObject denghao;
	public GameObject wenhao;
	public GameObject xiangzhilizi;
	public Transform kaishiweizhi;
	public Transform jieshuweizhi;
	public GameObject xinxinglizi;
	public LayerMask mylayer;
	//-----音效栏-----
	public AudioClip[] jiafashengyin;
	public AudioClip[] zhuyinxiao;
	public AudioClip[] haidaoyinxiao;
	public AudioClip chu;
	public AudioClip diaoqian;
	public AudioClip zaishi;
	public AudioClip guoguan;
	//-----烟花区-----
	public GameObject yanhualiziu;
	//-----其他-----
	private ArrayList kaishi = new ArrayList();
	/// <summary>
	/// Clip indices for the five slots, in slot order.
	/// </summary>
	private ArrayList shengyinarry = new ArrayList();
	private ArrayList jjj = new ArrayList();
	private bool play ;
	private bool animotionplay = true;
	private int shuijiti ;
	/// <summary>
	/// Answer value, compared by name in Update and appended as the last clip in zou.
	/// </summary>
	private int daanjilv ;
	private GameObject wen;
	
	void Start () {
		// Hidden until kaishidonghua activates each slot during its fly-in.
		weizhi[0].active = false;
		weizhi[1].active = false;
		weizhi[2].active = false;
		weizhi[3].active = false;
		weizhi[4].active = false;
		
		xiamianweizhi[0].active = false;
		xiamianweizhi[1].active = false;
		xiamianweizhi[2].active = false;
		
		// With the key, the row index spans all six table rows and the six-entry pool; without it,
		// the first four rows and the four-entry pool.
		if(PlayerPrefs.HasKey("addtwo"))
		{
			shuijiti = Random.Range(0,6);
		}else
		{
			shuijiti = Random.Range(0,4);
		}
		
		// Both calls index with shuijiti, so they must follow its assignment.
		shangmiankaishi();
		dananchu();
		StartCoroutine(kaishidonghua());
		StartCoroutine(Haidaoshuiji());
		GameObject jiahaos = Instantiate(jiahao) as GameObject;
		GameObject denghaos = Instantiate(denghao) as GameObject;
		wen = Instantiate(wenhao) as GameObject;
		
		jiahaos.transform.parent = weizhi[1].transform;
		jiahaos.transform.position = weizhi[1].transform.position;
		
		denghaos.transform.parent = weizhi[3].transform;
		denghaos.transform.position = weizhi[3].transform.position;
		
		// wen is kept in a field so zou can remove it once the answer moves into slot 4.
		wen.transform.parent = weizhi[4].transform;
		wen.transform.position = weizhi[4].transform.position;
		
	}
	
	void shangmiankaishi()
	{
		// The row picks yingbi indices for slots 0 and 2, and the same values go into the clip
		// list. For example, shuijiti 3 spawns yingbi[3] and yingbi[8] with clips 3, 9, 8, 10, 11.
		int[,] aaa = new int[,]{{7,6},{2,1},{8,1},{3,8},{4,3},{5,4}};
		shengyinarry.Add(aaa[shuijiti,0]);
		shengyinarry.Add(9);
		shengyinarry.Add(aaa[shuijiti,1]);
		shengyinarry.Add(10);
		shengyinarry.Add(11);
		GameObject qq = Instantiate(yingbi[aaa[shuijiti,0]]) as GameObject;
		GameObject ww = Instantiate(yingbi[aaa[shuijiti,1]]) as GameObject;
		qq.transform.parent = weizhi[0].transform;
		ww.transform.parent = weizhi[2].transform;
		
		qq.transform.position = weizhi[0].transform.position;
		ww.transform.position = weizhi[2].transform.position;
		
	}
	
	void dananchu()
	{
		if(PlayerPrefs.HasKey("addtwo"))
		{
			jjj.Add(0);
			jjj.Add(1);
			jjj.Add(2);
			jjj.Add(2);
			jjj.Add(3);
			jjj.Add(4);
		}else
		{
			jjj.Add(0);
			jjj.Add(1);
			jjj.Add(2);
			jjj.Add(2);
		}
		// Without the key and with shuijiti 1: pool {0,1,2,2} gives answer 1, leaving {0,2,2}; a
		// draw of 1 adds 2, leaving {0,2}; Range(0,1) is always 0, so 0 is added last, giving
		// {1,2,0}.
		for (int i = 0;i<3;i++){
			if(i == 0)
			{
				kaishi.Add(jjj[shuijiti]);
				daanjilv = (int)jjj[shuijiti];
				jjj.RemoveAt(shuijiti);
			}
			if(i == 1)
			{
				int aaa = Random.Range(0,2);
				kaishi.Add(jjj[aaa]);
				jjj.RemoveAt(aaa);
			}
			if(i == 2)
			{
			kaishi.Add(jjj[Random.Range(0,1)]);
			}
		}
		// Shuffling before spawning means the holder order no longer follows draw order.
		Shuffle();
		for(int i = 0;i<3;i++){
			GameObject kk = Instantiate(yingbi[(int)kaishi[i]]) as GameObject;
			kk.transform.parent = xiamianweizhi[i].transform;
			kk.transform.position = xiamianweizhi[i].transform.position;
			// This name is what Update compares with daanjilv, so the collider must be on this
			// root object.
			kk.name = kaishi[i].ToString();
		}
	}
	
	IEnumerator kaishidonghua()
	{
		// About 10 s pass (3 s wait, staggered fly-ins, 1 s pause, five 1 s pulses) before the
		// candidates show and clicks open.
		yield return new WaitForSeconds(3);
		xiangzhi.animation.CrossFade("kai");
		AudioSource.PlayClipAtPoint(chu,gameObject.transform.position);

		GameObject xiangzhilizius = Instantiate(xiangzhilizi) as GameObject;
		xiangzhilizius.transform.parent = kaishiweizhi.transform;
		xiangzhilizius.transform.position = kaishiweizhi.transform.position;
		
			for (int i = 0;i<5;i++){
			weizhi[i].active = true;
			// Each slot starts at kaishiweizhi and returns to its placed spot, turning eight
			// times.
			iTween.MoveFrom(weizhi[i],iTween.Hash("position",kaishiweizhi,"time",0.9f));
			iTween.RotateTo(weizhi[i],iTween.Hash("rotation",new Vector3(0,8*360,0),"time",0.9f));
			yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(1);
			
			for (int i = 0;i<5;i++){
			
			iTween.ScaleTo(weizhi[i],iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.4f,"easetype",iTween.EaseType.easeInOutQuad));
			
			AudioSource.PlayClipAtPoint(jiafashengyin[(int)shengyinarry[i]],gameObject.transform.position);
			yield return new WaitForSeconds(1);
			iTween.ScaleTo(weizhi[i],iTween.Hash("scale",new Vector3(1,1,1),"time",0.4f,"easetype",iTween.EaseType.linear));
			
			
			}
			xiamianweizhi[0].active = true;
			xiamianweizhi[1].active = true;
			xiamianweizhi[2].active = true;
			for (int i = 0;i<3;i++){
			
			iTween.RotateTo(xiamianweizhi[i],iTween.Hash("rotation",new Vector3(0,2160,0),"time",0.9f));
			iTween.MoveFrom(xiamianweizhi[i],iTween.Hash("position",kaishiweizhi,"time",0.4f,"easetype",iTween.EaseType.linear));
			iTween.ScaleFrom(xiamianweizhi[i],iTween.Hash("scale",new Vector3(0,0,0),"time",0.4f,"easetype",iTween.EaseType.linear));
			
			// Set while the candidates are still tweening in from the start point, so clicks count
			// from this point on.
			play = true;
			xiangzhi.animation.CrossFade("guan");
			Destroy(xiangzhilizius);
			}
	}
	
	void Update () {
		if(play)
		{
			Ray aaa = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit bbb ;
			if(Input.GetMouseButtonDown(0))
			{
				if(Physics.Raycast(aaa ,out bbb,10000,mylayer)){
					print(bbb.collider.gameObject.name);
					// Success depends only on the object name, which dananchu set from the
					// candidate value.
					if(bbb.collider.gameObject.name == daanjilv.ToString())
					{
						print("chengdong");
						StartCoroutine(zou(bbb.collider.gameObject));
						// zou's first step has already run; parenting to slot 4 carries the object
						// along when the slots exit.
						bbb.collider.gameObject.transform.parent = weizhi[4].transform;
						// Ignores further clicks once the answer is chosen.
						play = false;
					}else
					{
						// Wrong pick: sound and a spin, and play stays true.
						AudioSource.PlayClipAtPoint(zaishi,gameObject.transform.position);
						iTween.RotateTo(bbb.collider.gameObject,iTween.Hash("rotation",new Vector3(0,2160,0),"time",0.9f));
					}
				}
			}
		}
		
	}

	IEnumerator zou(GameObject tt){
		Destroy(wen);
		// Replaces clip 11 with the answer's index, so the replay ends on the chosen value.
		shengyinarry.RemoveAt(4);
		shengyinarry.Add(daanjilv);
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(tt,iTween.Hash("position",weizhi[4].transform.position,"time",0.4f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(tt,iTween.Hash("rotation",new Vector3(0,2160,0),"time",0.9f));
		
		yield return new WaitForSeconds(0.2f);
		for (int i = 0;i<5;i++){
			
			iTween.ScaleTo(weizhi[i],iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.4f,"easetype",iTween.EaseType.easeInOutQuad));
			
			AudioSource.PlayClipAtPoint(jiafashengyin[(int)shengyinarry[i]],gameObject.transform.position);
			yield return new WaitForSeconds(1);
			iTween.ScaleTo(weizhi[i],iTween.Hash("scale",new Vector3(1,1,1),"time",0.4f,"easetype",iTween.EaseType.linear));
			
			
			}
			yield return new WaitForSeconds(1);
			// Stops new idle animations in Haidaoshuiji.
			animotionplay = false;
			
			AudioSource.PlayClipAtPoint(diaoqian,gameObject.transform.position);
			for (int i = 0;i<5;i++){
			
			// Slots leave 0.2 s apart, moving to jieshuweizhi and scaling to zero with their
			// children.
			iTween.MoveTo(weizhi[i],iTween.Hash("position",jieshuweizhi.transform.position,"time",0.4f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(weizhi[i],iTween.Hash("rotation",new Vector3(0,2160,0),"time",0.9f));
			iTween.ScaleTo(weizhi[i],iTween.Hash("scale",new Vector3(0,0,0),"time",0.4f,"easetype",iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.2f);
			}
			
			haidao.animation.CrossFade("zhengque");
			zhu.animation["tiao"].wrapMode = WrapMode.Loop;
			zhu.animation.CrossFade("tiao");
			AudioSource.PlayClipAtPoint(guoguan,gameObject.transform.position);
			yield return new WaitForSeconds(3.5f);
			haidao.animation.CrossFade("zanli");
			// Starts the yanhua component on yanhualiziu by setting its play flag.
			yanhualiziu.GetComponent<yanhua>().play = true;
			yield return new WaitForSeconds(10);
			
			// Missing key reads as 0, so the counter starts at 1.
			int qqq = PlayerPrefs.GetInt("yanhuashu");
			PlayerPrefs.SetInt("yanhuashu",qqq+1);
			Application.LoadLevel("paopao");
	}
	
	IEnumerator Haidaoshuiji()
	{
		yield return new WaitForSeconds(2);
		if(animotionplay)
		{
			// A roll of 3 plays shikao. Other rolls cross-fade to zanli over 2 s, and 4 to 8 add a
			// haidao or zhu animation with a clip.
			int ccc = Random.Range(0,10);
			if(ccc == 3)
				{haidao.animation.CrossFade("shikao");
				AudioSource.PlayClipAtPoint(haidaoyinxiao[0],gameObject.transform.position);
				ccc = 0;
				}
			else
			{haidao.animation.CrossFade("zanli",2);}
			if(ccc == 4)
				{haidao.animation.CrossFade("daiji");
				AudioSource.PlayClipAtPoint(haidaoyinxiao[1],gameObject.transform.position);
				ccc = 0;}
			if(ccc == 5)
				{AudioSource.PlayClipAtPoint(zhuyinxiao[0],gameObject.transform.position);
				zhu.animation.CrossFade("wen");ccc = 0;}
			if(ccc == 6)
				{AudioSource.PlayClipAtPoint(zhuyinxiao[0],gameObject.transform.position);
				zhu.animation.CrossFade("wen");ccc = 0;}
			if(ccc == 7)
				{AudioSource.PlayClipAtPoint(zhuyinxiao[2],gameObject.transform.position);
				zhu.animation.CrossFade("jiao");ccc = 0;}
			if(ccc == 8)
				{AudioSource.PlayClipAtPoint(zhuyinxiao[1],gameObject.transform.position);
				zhu.animation.CrossFade("eduo");ccc = 0;}
		}
		yield return new WaitForSeconds(2);
		// Each pass starts a fresh coroutine 4 s after the last one; it runs until the scene
		// unloads.
		StartCoroutine(Haidaoshuiji());
	}
	
	void Shuffle()
	{
		// Moves a random entry to the end ten times; with three entries, any order can result.
		for(int i=0;i<10;i++)
		{
			int k = Random.Range(0, kaishi.Count);
			int temp = (int)kaishi[k];
			kaishi.RemoveAt(k);
			kaishi.Add(temp);
		}
	}
}
