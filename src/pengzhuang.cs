/*
 * Plays one round of a piece-matching puzzle. Start picks a random colour index i and gives that
 * material to the four loose pieces, their transparent hints and their finished slots. Two
 * coroutines then run side by side: Zhendong plays the intro and finally allows dragging, and
 * Haidaoshuiji loops idle reactions. Each correct piece that enters the trigger increments
 * panding. Update starts the ending coroutine jieshu once panding reaches 4 and sets panding to 8,
 * which blocks a second start and stops the idle reactions. jieshu then adds 1 to "yanhuashu" and
 * loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class Pengzhuang : MonoBehaviour {
public GameObject zhengge;
public Transform weizhi1;
public Transform weizhi2;
public Transform weizhi3;
public Transform weizhi4;
public GameObject tt1;
public GameObject tt2;
public GameObject tt3;
public GameObject tt4;
public GameObject tishi1;
public GameObject tishi2;
public GameObject tishi3;
public GameObject tishi4;
public GameObject wan1;
public GameObject wan2;
public GameObject wan3;
public GameObject wan4;
public GameObject haidao;
public GameObject zhu;
public GameObject xiangzhi;
public Transform qishiweizhi;
public GameObject xiangzilizhi;
public GameObject yingbilizi1;
public GameObject yingbilizi2;

/// <summary>
/// Indexed by i, so like caizhi and toumingcaizhi it needs at least 6 entries when "addtwo" is set
/// and at least 4 otherwise.
/// </summary>
public AudioClip[] qianshengyin;
public AudioClip pinqianok;
public AudioClip xiangzhikai;
public AudioClip chu;
public AudioClip guoguan;
public AudioClip diaoqian;
public AudioClip lanshong;

public GameObject yanhualiziu;
/// <summary>
/// Set at the end of the intro; until then the trigger ignores every contact.
/// </summary>
public bool keyi;
public Transform qianjieshu;

public AudioClip[] zhuyinxiao;
public AudioClip[] haidaoyinxiao;

/// <summary>
/// Counts placed pieces from 0 to 4; the value 8 marks that the ending has started.
/// </summary>
private int panding;
private int i;

public Material[] caizhi;
public Material[] toumingcaizhi;

private void Start () {
	if(PlayerPrefs.HasKey("addtwo")){
		// The integer Random.Range excludes its upper bound, so i is 0 to 5 here and 0 to 3
		// otherwise.
		i = Random.Range(0,6);
	}else{
		i = Random.Range(0,4);
	}
	tt1.renderer.material=caizhi[i];
	tt2.renderer.material=caizhi[i];
	tt3.renderer.material=caizhi[i];
	tt4.renderer.material=caizhi[i];
	tishi1.renderer.material=toumingcaizhi[i];
	tishi2.renderer.material=toumingcaizhi[i];
	tishi3.renderer.material=toumingcaizhi[i];
	tishi4.renderer.material=toumingcaizhi[i];
	wan1.renderer.material=caizhi[i];
	wan2.renderer.material=caizhi[i];
	wan3.renderer.material=caizhi[i];
	wan4.renderer.material=caizhi[i];
	StartCoroutine(Haidaoshuiji());
	zhengge.transform.position=new Vector3(0,0,0);
	// The hints stay hidden until the pieces have scattered in Zhendong.
	tishi1.renderer.enabled=false;
	tishi2.renderer.enabled=false;
	tishi3.renderer.enabled=false;
	tishi4.renderer.enabled=false;
	StartCoroutine(Zhendong());
}
	
IEnumerator Zhendong () {
	yield return new WaitForSeconds (2);
	// The box opens after 2 s and closes 2 s later, with particles at the start point while it is
	// open.
	xiangzhi.animation.CrossFade("kai");
	GameObject lizi1=Instantiate(xiangzilizhi)as GameObject;
	lizi1.transform.position=qishiweizhi.transform.position;
	yield return new WaitForSeconds (2);
	AudioSource.PlayClipAtPoint(chu,gameObject.transform.position);
	xiangzhi.animation.CrossFade("guan");
	Destroy(lizi1);
	GameObject lizi2=Instantiate(yingbilizi1)as GameObject;
	lizi2.transform.position=tt1.transform.position;
	lizi2.transform.parent=tt1.transform;
	// Sets the final position first, because MoveFrom animates from qishiweizhi to wherever the
	// object is now. 2160 degrees is six full turns in 0.9 s while it grows from zero scale.
	zhengge.transform.position=new Vector3(0.5041718f,0.4687361f,-1.123592f);
	iTween.MoveFrom(zhengge, iTween.Hash("position", qishiweizhi, "time", 0.9f));
	iTween.RotateTo (zhengge, iTween.Hash("rotation", new Vector3(0, 2160, 0), "time",0.9f));
	iTween.ScaleFrom (zhengge, iTween.Hash("scale", new Vector3(0,0,0), "time",0.9f));
	yield return new WaitForSeconds (1);
	Destroy(lizi2);
	GameObject lizi3=Instantiate(yingbilizi2)as GameObject;
	lizi3.transform.position=gameObject.transform.position;
	lizi3.transform.parent=gameObject.transform.parent;
	iTween.ShakeRotation(tt1, iTween.Hash("amount",new Vector3(10f,10f,0),"time",2));
	iTween.ShakeRotation(tt2, iTween.Hash("amount",new Vector3(10f,10f,0),"time",2));
	iTween.ShakeRotation(tt3, iTween.Hash("amount",new Vector3(10f,10f,0),"time",2));
	iTween.ShakeRotation(tt4, iTween.Hash("amount",new Vector3(10f,10f,0),"time",2));
	yield return new WaitForSeconds (2);
	Destroy(lizi3);
	// Each piece moves over 2.5 s to its own scatter point; the hints appear once they start
	// moving.
	iTween.MoveTo(tt1, iTween.Hash("position", weizhi1, "time", 2.5f));
	iTween.MoveTo(tt2, iTween.Hash("position", weizhi2, "time", 2.5f));
	iTween.MoveTo(tt3, iTween.Hash("position", weizhi3, "time", 2.5f));
	iTween.MoveTo(tt4, iTween.Hash("position", weizhi4, "time", 2.5f));
	tishi1.renderer.enabled=true;
	tishi2.renderer.enabled=true;
	tishi3.renderer.enabled=true;
	tishi4.renderer.enabled=true;
		AudioSource.PlayClipAtPoint(lanshong,gameObject.transform.position);
	yield return new WaitForSeconds (2);
		// Dragging is enabled 2 s later, once the pieces have reached their points.
		keyi=true;
		tt1.GetComponent<tuodong>().keyituodong=true;
		tt2.GetComponent<tuodong>().keyituodong=true;
		tt3.GetComponent<tuodong>().keyituodong=true;
		tt4.GetComponent<tuodong>().keyituodong=true;
}
//-----------------------------------------------------
void OnTriggerEnter(Collider obj){        //碰撞
	if(keyi){
	// The sound plays on any contact after the intro, even with objects that match no piece.
	AudioSource.PlayClipAtPoint(pinqianok,gameObject.transform.position);
	// Contacts are matched only by object name; a match shows the finished slot, hides its hint
	// and destroys the loose piece.
	if(obj.gameObject.name=="t1_1"){
		wan1.renderer.enabled=true;
		tishi1.renderer.enabled=false;
		Destroy (tt1);
		panding+=1;
	}
	if(obj.gameObject.name=="t2_1"){
		wan2.renderer.enabled=true;
		tishi2.renderer.enabled=false;
		Destroy (tt2);
		panding+=1;
	}
	if(obj.gameObject.name=="t3_1"){
		wan3.renderer.enabled=true;
		tishi3.renderer.enabled=false;
		Destroy (tt3);
		panding+=1;
	}
	if(obj.gameObject.name=="t4_1"){
		wan4.renderer.enabled=true;
		tishi4.renderer.enabled=false;
		Destroy (tt4);
		panding+=1;
	}
	}
}
//---------------------------------------------
void Update () {
	// Setting panding to 8 straight away stops this check firing on the next frame, so jieshu runs
	// only once.
	if(panding==4){
		StartCoroutine (jieshu());
		panding=8;
	}
}

IEnumerator jieshu () {
	yield return new WaitForSeconds (1);
	// Plays the clip chosen by the same colour index i, then the whole group bounces up to 1.2
	// scale.
	AudioSource.PlayClipAtPoint(qianshengyin[i],gameObject.transform.position);
	iTween.ScaleTo (zhengge, iTween.Hash("scale", new Vector3(1.2f,1.2f,1.2f), "time",0.5f,"easetype", iTween.EaseType.easeOutBounce));
	yield return new WaitForSeconds (1);
	AudioSource.PlayClipAtPoint(diaoqian,gameObject.transform.position);
	GameObject lizi= Instantiate(yingbilizi1)as GameObject;
	lizi.transform.parent=wan1.transform;
	lizi.transform.position=wan1.transform.position;
	// Over 1.5 s the group shrinks to nothing, flies to qianjieshu and spins 2250 degrees, that is
	// six and a quarter turns.
	iTween.ScaleTo (zhengge, iTween.Hash("scale", new Vector3(0f,0f,0f), "time",1.5f)); 
	iTween.MoveTo (zhengge, iTween.Hash("position", qianjieshu.position, "time",1.5f));
	iTween.RotateTo (zhengge, iTween.Hash("rotation", new Vector3(0, 2250f, 0), "time",1.5f));
	yield return new WaitForSeconds (1);
	zhu.animation["tiao"].wrapMode = WrapMode.Loop;
	haidao.animation.CrossFade("zhengque");
	zhu.animation.CrossFade("tiao");
	AudioSource.PlayClipAtPoint(guoguan,gameObject.transform.position);
	Destroy(lizi);
	yanhualiziu.GetComponent<yanhua>().play=true;
	yield return new WaitForSeconds (10);
	int  qq=PlayerPrefs.GetInt("yanhuashu");
	PlayerPrefs.SetInt("yanhuashu",(qq+1));
	// The range gives 1 or 2, so the next scene is "caidaxiao1" or "caidaxiao2".
	int aa = Random.Range(1,3);
	Application.LoadLevel("caidaxiao"+aa);

}
IEnumerator Haidaoshuiji () {
	yield return new WaitForSeconds (2);
	if(panding!=8){
		// aaa is 0 to 9. A 3 plays "shikao". Any other value fades to "zanli" over 2 s, then 4
		// plays "daiji", 5 or 6 plays "wen", 7 plays "jiao" and 8 plays "eduo"; 0, 1, 2 and 9 add
		// nothing.
		int aaa = Random.Range(0,10);
		print(aaa);
	if(aaa==3){
	haidao.animation.CrossFade("shikao");
		AudioSource.PlayClipAtPoint(haidaoyinxiao[0],gameObject.transform.position);
		aaa=0;
	}else{
	haidao.animation.CrossFade("zanli",2);
	}
	if(aaa==4){
		haidao.animation.CrossFade("daiji");
		AudioSource.PlayClipAtPoint(haidaoyinxiao[1],gameObject.transform.position);
		aaa=0;
	}
	if(aaa==5){
		AudioSource.PlayClipAtPoint(zhuyinxiao[0],gameObject.transform.position);
		zhu.animation.CrossFade("wen");
		aaa=0;
	}
	if(aaa==6){
		AudioSource.PlayClipAtPoint(zhuyinxiao[0],gameObject.transform.position);
		zhu.animation.CrossFade("wen");
		aaa=0;
	}
	if(aaa==7){
		AudioSource.PlayClipAtPoint(zhuyinxiao[2],gameObject.transform.position);
		zhu.animation.CrossFade("jiao");
		aaa=0;
	}
	if(aaa==8){
		AudioSource.PlayClipAtPoint(zhuyinxiao[1],gameObject.transform.position);
		zhu.animation.CrossFade("eduo");
		aaa=0;
	}
}
	// Each pass takes about 4 s, and the coroutine starts itself again. It keeps looping after the
	// ending but does nothing once panding is 8.
	yield return new WaitForSeconds (2);
	StartCoroutine(Haidaoshuiji());
}
}
