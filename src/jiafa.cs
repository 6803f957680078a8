/*
 * Runs one round of a pick-the-answer scene. Five row slots fly out from a start point and each
 * one pulses with a clip. Three candidate objects then appear below, and a left click on the one
 * named after the answer ends the round. Start picks a random row index, shuijiti, which both
 * shangmiankaishi (the slot-0/slot-2 prefabs and the clip list) and dananchu (the answer and
 * candidates) read. kaishidonghua opens clicking through play, and Update hands a correct hit to
 * zou, which replays the row, clears the slots, bumps a saved counter and loads another scene.
 * Haidaoshuiji repeats every four seconds to drive idle animations until zou clears animotionplay.
 */
using UnityEngine;
using System.Collections;

public class jiafa : MonoBehaviour {
	//-----物体栏-----
	public GameObject haidao;
	public GameObject zhu;
	public GameObject xiangzhi;
	/// <summary>
	/// Indexed by the table values in shangmiankaishi (up to 8) and by candidate values in
	/// dananchu, so it needs at least nine entries.
	/// </summary>
	public GameObject[] yingbi;
	/// <summary>
	/// Five slots in row order; 0 and 2 get yingbi copies, 1 and 3 get fixed markers, and 4 holds
	/// wen until the chosen candidate replaces it.
	/// </summary>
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
	/// Five clip indices played in slot order by kaishidonghua and zou.
	/// </summary>
	private ArrayList shengyinarry = new ArrayList();
	/// <summary>
	/// Pool the answer and decoys are drawn from; RemoveAt consumes it so one entry is not picked
	/// twice by position.
	/// </summary>
	private ArrayList jjj = new ArrayList();
	/// <summary>
	/// Click gate: false until the candidates are shown, false again after a correct pick.
	/// </summary>
	private bool play ;
	private bool animotionplay = true;
	private int shuijiti ;
	private int daanjilv ;
	private GameObject wen;
	
	void Start () {
		// Slots start hidden; kaishidonghua turns them on one by one as they fly in.
		weizhi[0].active = false;
		weizhi[1].active = false;
		weizhi[2].active = false;
		weizhi[3].active = false;
		weizhi[4].active = false;
		
		xiamianweizhi[0].active = false;
		xiamianweizhi[1].active = false;
		xiamianweizhi[2].active = false;
		// Only the key's presence is checked. With it, the row index spans all five table rows and
		// the five-entry pool; without it, only the first three, matching the three-entry pool in
		// dananchu.
		if(PlayerPrefs.HasKey("addtwo"))
		{
			shuijiti = Random.Range(0,5);
		}else
		{
			shuijiti = Random.Range(0,3);
		}
		// Both calls index with shuijiti, so it must be set before them.
		shangmiankaishi();
		dananchu();
		
		// The intro waits 3 s before touching any slot, so the markers instantiated below are
		// parented in time.
		StartCoroutine(kaishidonghua());
		StartCoroutine(Haidaoshuiji());
		
		GameObject jiahaos = Instantiate(jiahao) as GameObject;
		GameObject denghaos = Instantiate(denghao) as GameObject;
		wen = Instantiate(wenhao) as GameObject;
		
		// Parenting makes each marker follow its slot's fly-in, spin and scale tweens.
		jiahaos.transform.parent = weizhi[1].transform;
		jiahaos.transform.position = weizhi[1].transform.position;
		
		denghaos.transform.parent = weizhi[3].transform;
		denghaos.transform.position = weizhi[3].transform.position;
		
		wen.transform.parent = weizhi[4].transform;
		wen.transform.position = weizhi[4].transform.position;
		
	}
	
	void shangmiankaishi()
	{
		// Each row gives the yingbi index for slot 0 and slot 2, which are also their clip
		// indices. For example, shuijiti 2 spawns yingbi[2] and yingbi[8] and queues clips 2, 9,
		// 8, 10, 11.
		int[,] aaa = new int[,]{{7,6},{1,1},{2,8},{3,3},{4,4}};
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
			jjj.Add(1);
			jjj.Add(2);
			jjj.Add(3);
			jjj.Add(4);
			jjj.Add(5);
		}else
		{
			jjj.Add(1);
			jjj.Add(2);
			jjj.Add(3);	
		}
		
		// Without the key and with shuijiti 1: pool {1,2,3} gives answer 2, leaving {1,3}; a draw
		// of 1 adds 3, leaving {1}; the last step adds 1, so kaishi is {2,3,1} before shuffling.
		for (int i = 0;i<3;i++){
			if(i == 0)
			{
				kaishi.Add(jjj[shuijiti]);
				daanjilv = (int)jjj[shuijiti];
				jjj.RemoveAt(shuijiti);
			}
			if(i == 1)
			{
				// After removing the answer, only the first two remaining entries can become the
				// second option, and the third is always jjj[0] (Range(0,1) returns 0).
				int aaa = Random.Range(0,2);
				kaishi.Add(jjj[aaa]);
				jjj.RemoveAt(aaa);
			}
			if(i == 2)
			{
			kaishi.Add(jjj[Random.Range(0,1)]);
			}
		}
		// Shuffling before spawning keeps the answer from always sitting in the first holder.
		Shuffle();
		for(int i = 0;i<3;i++){
			GameObject kk = Instantiate(yingbi[(int)kaishi[i]]) as GameObject;
			kk.transform.parent = xiamianweizhi[i].transform;
			kk.transform.position = xiamianweizhi[i].transform.position;
			// Update matches this name against daanjilv, so a collider must sit on this root
			// object for a hit to count.
			kk.name = kaishi[i].ToString();
		}
	}
	
	/// <summary>
	/// Timeline: 3 s wait, five fly-ins 0.2 s apart, 1 s pause, then five 1 s pulses, so clicks
	/// open about 10 s after Start.
	/// </summary>
	IEnumerator kaishidonghua()
	{
		yield return new WaitForSeconds(3);
		xiangzhi.animation.CrossFade("kai");
		AudioSource.PlayClipAtPoint(chu,gameObject.transform.position);

		GameObject xiangzhilizius = Instantiate(xiangzhilizi) as GameObject;
		xiangzhilizius.transform.parent = kaishiweizhi.transform;
		xiangzhilizius.transform.position = kaishiweizhi.transform.position;
		
			for (int i = 0;i<5;i++){
			weizhi[i].active = true;
			// MoveFrom starts each slot at kaishiweizhi and brings it back to its placed position
			// while it spins eight turns.
			iTween.MoveFrom(weizhi[i],iTween.Hash("position",kaishiweizhi,"time",0.9f));
			iTween.RotateTo(weizhi[i],iTween.Hash("rotation",new Vector3(0,8*360,0),"time",0.9f));
			yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(1);
			
			for (int i = 0;i<5;i++){
			
			iTween.ScaleTo(weizhi[i],iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.4f,"easetype",iTween.EaseType.easeInOutQuad));
			
			// Slot i plays clip shengyinarry[i], so the list order must match slot order.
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
			
			// Clicking opens only after the candidates start flying in from the start point at
			// zero scale.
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
				// The ray reaches 10000 units and hits only layers in mylayer.
				if(Physics.Raycast(aaa ,out bbb,10000,mylayer)){
					print(bbb.collider.gameObject.name);
					if(bbb.collider.gameObject.name == daanjilv.ToString())
					{
						print("chengdong");
						StartCoroutine(zou(bbb.collider.gameObject));
						// zou has already run up to its first yield; re-parenting to slot 4 makes
						// the chosen object follow that slot's exit tweens.
						bbb.collider.gameObject.transform.parent = weizhi[4].transform;
						play = false;
					}else
					{
						// A wrong hit plays zaishi and spins the object; play stays true, so the
						// player can try again.
						AudioSource.PlayClipAtPoint(zaishi,gameObject.transform.position);
						iTween.RotateTo(bbb.collider.gameObject,iTween.Hash("rotation",new Vector3(0,2160,0),"time",0.9f));
					}
				}
			}
		}
		
	}

	IEnumerator zou(GameObject tt){
		Destroy(wen);
		// Swaps the last clip for the answer's, e.g. with answer 2 the list ends 10, 2.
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
			// Stops Haidaoshuiji from starting new idle animations during the ending.
			animotionplay = false;
			
			AudioSource.PlayClipAtPoint(diaoqian,gameObject.transform.position);
			for (int i = 0;i<5;i++){
			
			// Each slot, carrying its child objects, slides to jieshuweizhi and shrinks to zero,
			// 0.2 s apart.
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
			yanhualiziu.GetComponent<yanhua>().play = true;
			yield return new WaitForSeconds(10);
			
			// GetInt gives 0 for a missing key, so the first win stores 1.
			int qqq = PlayerPrefs.GetInt("yanhuashu");
			PlayerPrefs.SetInt("yanhuashu",qqq+1);
			Application.LoadLevel("paopao");
	}
	
	IEnumerator Haidaoshuiji()
	{
		yield return new WaitForSeconds(2);
		if(animotionplay)
		{
			// A roll of 3 plays shikao. Every other roll cross-fades to zanli over 2 s. Rolls 4 to
			// 8 also trigger a haidao or zhu animation with a clip, and 5 and 6 do the same thing.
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
		// Restarts itself as a new coroutine instead of looping. It keeps cycling after
		// animotionplay clears, only skipping the body, until the scene changes.
		StartCoroutine(Haidaoshuiji());
	}
	
	void Shuffle()
	{
		// Ten times, moves a random entry to the end; a pick of the last entry leaves the order
		// unchanged for that step.
		for(int i=0;i<10;i++)
		{
			int k = Random.Range(0, kaishi.Count);
			int temp = (int)kaishi[k];
			kaishi.RemoveAt(k);
			kaishi.Add(temp);
		}
	}
}
