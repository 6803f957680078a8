/*
 * Guards a panel behind a three-digit code. Start shows three random digits and wires the nine
 * digit buttons. Each click fills the next of three slots, tracked by a. After the third click the
 * picked button names are compared with the digits; a match opens the purchase panel (panding 0)
 * or the share page (panding 1), and a mismatch clears the slots.
 */
using UnityEngine;

public class shuoc : MonoBehaviour {
public GameObject[] shangshu;
public GameObject[] zhongshu;
public GameObject[] xiamianshu;
public GameObject fanhui;
public GameObject xiaoguo;
public GameObject goumai;
public GameObject goumaifanhui;
public GameObject fengxiang_an;
public GameObject kaishi_an;
public GameObject shezhi_an;
public GameObject goumai_an;
public GameObject fenxiangyemian;

/// <summary>
/// Set from outside the script: 0 opens the purchase panel and 1 opens the share page.
/// </summary>
public int panding;
private int aa;
private int bb;
private int cc;
private int a=0;
private string aaa;
private string bbb;
private string ccc;

void Start () {
	// The values are 1 to 9, since the upper bound is excluded.
	aa=Random.Range(1,10);
	bb=Random.Range(1,10);
	cc=Random.Range(1,10);
	shangshu[0].GetComponent<UISprite>().spriteName="e"+aa;
	shangshu[1].GetComponent<UISprite>().spriteName="e"+bb;
	shangshu[2].GetComponent<UISprite>().spriteName="e"+cc;
	
	// Needs at least nine digit buttons. Their names are the digit strings compared against aa, bb
	// and cc.
	for(int xx = 0;xx<9 ;xx++){
		UIEventListener.Get(xiamianshu[xx]).onClick = OnSocialButtonClick;
	}
	UIEventListener.Get (fanhui).onClick = Fanhuile;
	UIEventListener.Get(goumaifanhui).onClick = Goumaifanhui;
}
void Update () {

}
void OnSocialButtonClick(GameObject button){
	if(a==0){
		zhongshu[0].GetComponent<UISprite>().spriteName="y"+button.name;
		aaa=button.name;
		a=1;
	}else if(a==1){
		zhongshu[1].GetComponent<UISprite>().spriteName="y"+button.name;
		a=2;
		bbb=button.name;
	}else if(a==2){
		zhongshu[2].GetComponent<UISprite>().spriteName="y"+button.name;
		ccc=button.name;
		
		
		// For example, with digits 3, 7 and 1, the code matches only clicks on buttons named "3",
		// "7" and "1" in that order.
		if(aa.ToString()==aaa&&bb.ToString()==bbb&&cc.ToString()==ccc){

			if(panding==0){
				NGUITools.SetActive(goumai, true);
				NGUITools.SetActive(this.gameObject, false);
				goumai_an.GetComponent<BoxCollider>().enabled = false;
				print("dakaigoumai");
				qingkong();

			}
			if(panding==1){
				NGUITools.SetActive(fenxiangyemian, true);
				NGUITools.SetActive(this.gameObject, false);
				fengxiang_an.GetComponent<BoxCollider>().enabled = false;
				print("dakaifenxiang");
				qingkong();
				
			}
		}else{
			zhongshu[0].GetComponent<UISprite>().spriteName="y0";
			zhongshu[1].GetComponent<UISprite>().spriteName="y0";
			zhongshu[2].GetComponent<UISprite>().spriteName="y0";
			a=0;
			aaa="0";
			bbb="0";
			ccc="0";
		}

	}
}
/// <summary>
/// Closes the code panel, turns every menu collider and the effect back on, and clears any partly
/// entered code.
/// </summary>
void Fanhuile(GameObject but){
	kaishi_an.GetComponent<BoxCollider>().enabled = true;
	fengxiang_an.GetComponent<BoxCollider>().enabled=true;
	goumai_an.GetComponent<BoxCollider>().enabled=true;
	shezhi_an.GetComponent<BoxCollider>().enabled=true;
	xiaoguo.SetActive(true);
	NGUITools.SetActive(this.gameObject, false);
	qingkong();
}
void Goumaifanhui(GameObject but){
	kaishi_an.GetComponent<BoxCollider>().enabled = true;
	fengxiang_an.GetComponent<BoxCollider>().enabled=true;
	shezhi_an.GetComponent<BoxCollider>().enabled=true;
	goumai_an.GetComponent<BoxCollider>().enabled=true;
	xiaoguo.SetActive(true);
	NGUITools.SetActive(goumai, false);
}
/// <summary>
/// Resets the slot sprites, the stored picks and the step counter so the next click fills the first
/// slot.
/// </summary>
void qingkong(){
	zhongshu[0].GetComponent<UISprite>().spriteName="y0";
	zhongshu[1].GetComponent<UISprite>().spriteName="y0";
	zhongshu[2].GetComponent<UISprite>().spriteName="y0";
	a=0;
	aaa="0";
	bbb="0";
	ccc="0";
}
}
